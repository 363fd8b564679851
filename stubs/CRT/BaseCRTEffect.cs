// Stand-in for the Ultimate CRT asset's BaseCRTEffect (outside code, not in this repo): a renderer that draws nothing.

using UnityEngine;

public class BaseCRTEffect : MonoBehaviour
{
    protected void InternalPreRender()
    {
    }

    protected void ProcessEffect(Texture src, RenderTexture dest)
    {
    }

    protected virtual RenderTexture CreateCameraTexture(RenderTexture currentCameraTexture)
    {
        return null;
    }

    protected virtual void OnCameraPostRender(Texture texture)
    {
    }
}
