/*
 * Checks the FENVOTRO components in the stub engine. Each test builds its component with
 * Scene.Build, steps frames of 0.25 s and compares what comes out: colors recorded from
 * onUpdateColor as Color.ToString strings, values read back from renderers, or the inspector lines
 * that show which fields ShowIf hides.
 */
using System.Collections.Generic;
using System.Linq;
using FENVOTRO.Utilities;
using UnityEditor;
using UnityEngine;
using Xunit;

public class FenvotroTests
{
    /// <summary>
    /// Appends each color as its ToString text, so a whole sequence compares as strings rounded to
    /// three decimals.
    /// </summary>
    private static DynamicColorEvent Record(List<string> colors)
    {
        var onUpdateColor = new DynamicColorEvent();
        onUpdateColor.AddListener(color => colors.Add(color.ToString()));
        return onUpdateColor;
    }

    private static MaterialPropertyBlock Read(Renderer renderer)
    {
        var properties = new MaterialPropertyBlock();
        renderer.GetPropertyBlock(properties);
        return properties;
    }

    [Fact]
    public void FlashColorShowsFlashColorThenEasesToEndColor()
    {
        var colors = new List<string>();
        Scene.Build<FlashColor>(("flashColor", Scene.White), ("endColor", Scene.Black), ("easeType", Smooth.SmoothType.EaseIn), ("onUpdateColor", Record(colors)));

        Engine.Step(0.25f);
        Engine.Step(0.25f);
        Engine.Step(0.25f);
        // The middle entry 0.750 is white moved a quarter of the way to black; EaseIn gives 0.25
        // at t = 0.5, so each 0.25 s frame is expected to advance the flash by half.
        Assert.Equal(new[] { "RGBA(1.000, 1.000, 1.000, 1.000)", "RGBA(0.750, 0.750, 0.750, 1.000)", "RGBA(0.000, 0.000, 0.000, 1.000)" }, colors);
    }

    [Fact]
    public void PulseColorPingPongsBetweenItsColorsWithItsEase()
    {
        var colors = new List<string>();
        var pulse = Scene.Build<PulseColor>(("startColor", Scene.Black), ("endColor", Scene.White), ("easeType", Smooth.SmoothType.EaseIn), ("onUpdateColor", Record(colors)));

        for (int frame = 0; frame < 5; frame++) Engine.Step(0.25f);
        pulse.StopWithColorSelectedColor(false);
        Engine.Step(0.25f);
        // The 0.25 values between 0 and 1 are EaseIn at half way (0.5 * 0.5), so the pulse is
        // expected to rise and fall back by the fifth frame and stay at 0 after stopping.
        Assert.Equal(new[] { 0, 0.25, 1, 0.25, 0, 0 }.Select(v => $"RGBA({v:F3}, {v:F3}, {v:F3}, 1.000)"), colors);
    }

    [Fact]
    public void PulseColorInAlphaOnlyModeChangesTheAlphaAloneUntilStopped()
    {
        var colors = new List<string>();
        var pulse = Scene.Build<PulseColor>(("m_changeAlphaOnly", true), ("endAlpha", 0f), ("startOffset", 0.25f), ("startColor", new Color(1, 0, 0, 1)), ("easeType", Smooth.SmoothType.EaseIn), ("onUpdateColor", Record(colors)));

        Engine.Step(0.25f);
        Engine.Step(0.25f);
        pulse.StopWithColorSelectedColor(true);
        Engine.Step(0.25f);
        pulse.Restart();
        Engine.Step(0.25f);
        pulse.Stop();
        Engine.Step(0.25f);
        // Alpha-only mode is expected to write black with a changing alpha, dropping startColor's
        // red, until Stop restores startColor in full.
        Assert.Equal(new[] { 0.5, 1, 0, 0.5, 1 }.Select(a => $"RGBA(0.000, 0.000, 0.000, {a:F3})").Append("RGBA(1.000, 0.000, 0.000, 1.000)"), colors);
    }

    [Fact]
    public void SetMaterialPropertyBlockWritesToTheRenderersOfItsChildren()
    {
        var block = Scene.Build<SetMaterialPropertyBlock>();
        var child = new GameObject("Child");
        child.transform.SetParent(block.gameObject.transform);
        var renderers = new[] { block.gameObject.AddComponent<Renderer>(), child.AddComponent<Renderer>() };
        block.FindAllRenderersInObject();
        Assert.Equal(renderers, block.renderers);

        block.SetColor(Scene.White);
        block.SetFloat(2);
        // With hasColorParam and hasFloatParam still false, both setters are expected to write
        // nothing.
        Assert.All(renderers, r => Assert.Equal((default(Color), 0f), (Read(r).GetColor("_Color"), Read(r).GetFloat("_Emission"))));
        block.hasColorParam = true;
        block.hasFloatParam = true;
        block.SetFloat(2);
        block.SetColor(Scene.White);
        Assert.All(renderers, r => Assert.Equal((Scene.White, 2f), (Read(r).GetColor("_Color"), Read(r).GetFloat("_Emission"))));
        block.ResetPropertyBlocks();
        Assert.All(renderers, r => Assert.Equal((default(Color), 0f), (Read(r).GetColor("_Color"), Read(r).GetFloat("_Emission"))));
    }

    [Fact]
    public void ShowIfShowsTheFieldsOfTheSelectedModeOnly()
    {
        var gameObject = new GameObject("Pulse");
        // Left inactive so no behaviour message runs; only the inspector is drawn.
        gameObject.SetActive(false);
        var pulse = gameObject.AddComponent<PulseColor>();

        var colorMode = Scene.Output(() => Editor.CreateEditor(pulse).DrawDefaultInspector());
        Engine.Set(pulse, "m_changeAlphaOnly", true);
        var alphaMode = Scene.Output(() => Editor.CreateEditor(pulse).DrawDefaultInspector());
        // Two leading spaces mark the fields that ShowIf indents; the mode field swaps the color
        // pair for the alpha pair.
        Assert.Equal(new[] { "m_changeAlphaOnly", "frequency", "  startColor", "  endColor", "startOffset", "easeType", "onUpdateColor" }, colorMode);
        Assert.Equal(new[] { "m_changeAlphaOnly", "frequency", "  startAlpha", "  endAlpha", "startOffset", "easeType", "onUpdateColor" }, alphaMode);
    }
}
