/*
 * Two camera components apply the CRT effect from BaseCRTEffect, and both call InternalPreRender
 * in OnPreCull. CRTEffect processes each frame in OnRenderImage from source to destination. The
 * standalone one renders into a camera texture, screen-sized when the base returns none, then
 * processes it after rendering with a null target.
 */
using UnityEngine;

[UnityEngine.AddComponentMenu("Image Effects/CRT/Ultimate CRT")]
public class CRTEffect : BaseCRTEffect
{
    private void OnPreCull()
    {
        InternalPreRender();
    }

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        ProcessEffect(src, dest);
    }
}

[UnityEngine.AddComponentMenu("Image Effects/CRT/Ultimate CRT (standalone)")]
public class StandaloneCRTEffect : BaseCRTEffect
{
    private void OnPreCull()
    {
        InternalPreRender();
    }

    protected override RenderTexture CreateCameraTexture(RenderTexture currentCameraTexture)
    {
        RenderTexture baseTex = base.CreateCameraTexture(currentCameraTexture);
        if (baseTex != null)
        {
            return baseTex;
        }

        return new RenderTexture(Screen.width, Screen.height, 0);
    }

    protected override void OnCameraPostRender(Texture texture)
    {
        ProcessEffect(texture, null);
    }
}
