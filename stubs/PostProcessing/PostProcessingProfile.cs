// Stand-in for the Post Processing Stack's profile (outside code, not in this repo): plain settings holders, nothing renders.

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject
    {
        public GrainModel grain = new GrainModel();
        public MotionBlurModel motionBlur = new MotionBlurModel();
        public BloomModel bloom = new BloomModel();
        public ColorGradingModel colorGrading = new ColorGradingModel();
        public ChromaticAberrationModel chromaticAberration = new ChromaticAberrationModel();
        public VignetteModel vignette = new VignetteModel();
    }

    public abstract class PostProcessingModel
    {
        public bool enabled;
    }

    public class GrainModel : PostProcessingModel
    {
    }

    public class MotionBlurModel : PostProcessingModel
    {
    }

    public class ColorGradingModel : PostProcessingModel
    {
    }

    public class ChromaticAberrationModel : PostProcessingModel
    {
    }

    public class VignetteModel : PostProcessingModel
    {
    }

    public class BloomModel : PostProcessingModel
    {
        public struct LensDirtSettings
        {
            public float intensity;
        }

        public struct Settings
        {
            public LensDirtSettings lensDirt;
        }

        Settings m_Settings;

        // A property, as in the real stack: reading it hands out a copy, so an edit only takes
        // effect once the copy is assigned back.
        public Settings settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }
    }
}
