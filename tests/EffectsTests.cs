/*
 * Checks the sound manager, the post-processing MaterialFactory with its attribute types, and the
 * example wheel's motion-vector material. Each sound name must play exactly one clip of that name,
 * and an unknown name plays nothing.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

public class EffectsTests
{
    [Fact]
    public void EachSoundNamePlaysItsClip()
    {
        Game.Start();
        foreach (string name in Scene0.SoundNames)
        {
            Assert.Equal(new[] { name }, Heard(() => SoundManager.Instance.PlaySound(name)));
        }
        Assert.Empty(Heard(() => SoundManager.Instance.PlaySound("Missing")));
    }

    [Fact]
    public void MaterialFactoryCachesThrowsAndDisposesAndAttributesKeepTheirArguments()
    {
        Game.Start();
        var factory = new MaterialFactory();
        // Materials are cached per shader name: the same name returns the same instance, and an
        // empty name throws.
        Material bloom = factory.Get("Hidden/Post FX/Bloom"), uber = factory.Get("Uber");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.NotSame(bloom, uber);
        Assert.Throws<ArgumentException>(() => factory.Get(""));
        // Dispose destroys the cached materials, but, as with Unity's Destroy, they read as null
        // only after the next step. The emptied cache then builds new materials.
        factory.Dispose();
        Assert.True(bloom != null);
        Run("1");
        Assert.True(bloom == null && uber == null);
        Assert.True(factory.Get("Uber") != null);
        Assert.Equal("x", new GetSetAttribute("x").name);
        Assert.Equal(2.5f, new MinAttribute(2.5f).min);
        Assert.Equal("m", new TrackballAttribute("m").method);
    }

    /// <summary>
    /// The name is "PostFX - " plus the text after the last slash, so a trailing slash gives an
    /// empty suffix.
    /// </summary>
    [Theory]
    [InlineData("Hidden/Post FX/Motion Vectors", "PostFX - Motion Vectors")]
    [InlineData("Uber", "PostFX - Uber")]
    [InlineData("A/B/", "PostFX - ")]
    public void MaterialIsNamedAfterTheShadersLastPart(string shader, string name)
    {
        Material material = new MaterialFactory().Get(shader);
        Assert.Equal(name, material.name);
        Assert.Equal(shader, material.shader.name);
        Assert.Equal(HideFlags.DontSave, material.hideFlags);
    }

    [Fact]
    public void ArrowsSpinTheWheelAndSetTheMotionAmount()
    {
        Game.Start();
        Material motion = Object.FindObjectOfType<ExampleWheelController>().motionVectorRenderer.material;
        int id = Shader.PropertyToID("_MotionAmount");
        // Holding UpArrow raises _MotionAmount gradually, and a long DownArrow hold stops at
        // -0.25.
        Run("20 UpArrow");
        Assert.InRange(motion.GetFloat(id), 0.05f, 0.1f);
        Run("100 DownArrow");
        Assert.Equal(-0.25f, motion.GetFloat(id), 3);
    }
}
