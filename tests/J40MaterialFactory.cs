/*
 * Checks the post-processing material cache, which keeps one material per shader name and marks it
 * DontSave. It names each material "PostFX - " plus the last path segment: "Hidden/Post FX/Bloom"
 * gives "PostFX - Bloom" and "Uber" gives "PostFX - Uber". Dispose destroys what the cache holds,
 * and the next request builds a fresh material.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// J40: the post-processing material cache.
public class J40MaterialFactory
{
    [Fact]
    public void OneMaterialPerShaderUntilDisposed()
    {
        Host.Reset();
        Host.AddShader("Hidden/Post FX/Bloom");
        Host.AddShader("Uber");
        var factory = new MaterialFactory();
        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Equal("Hidden/Post FX/Bloom", bloom.shader.name);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Material uber = factory.Get("Uber");
        Assert.Equal("PostFX - Uber", uber.name);

        factory.Dispose();
        // A frame passes before the checks so that any destruction deferred to frame end has taken
        // place.
        Host.Frame();
        Assert.False(bloom);
        Assert.False(uber);
        Material fresh = factory.Get("Uber");
        Assert.NotSame(uber, fresh);
        Assert.True(fresh);
    }

    [Fact]
    public void UnknownShaderThrowsAndCachesNothing()
    {
        Host.Reset();
        var factory = new MaterialFactory();
        var e = Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Nope"));
        Assert.Equal("Shader not found (Hidden/Nope)", e.Message);
        // The failed lookup left nothing cached, so once the shader exists the same name succeeds.
        Host.AddShader("Hidden/Nope");
        Assert.Equal("PostFX - Nope", factory.Get("Hidden/Nope").name);
    }
}
