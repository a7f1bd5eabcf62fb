// Drives the plug-in as the loader and the engine do.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Skills.SkillType;

namespace SkillGain.Tests;

public class PluginTests : IDisposable
{
    private const string ConfigPath = "BepInEx/config/zenmeria.SkillGain.cfg";
    private readonly StringWriter _log = new();
    private readonly Plugin _plugin = new();

    public PluginTests()
    {
        // Written before Awake: Swords 2.5, Axes 0, and Run left out so it keeps its default.
        File.WriteAllText(ConfigPath, "[Skills]\nSwords = 2.5\nAxes = 0");
        // The log and HUD stubs write to the console, so this captures both.
        Console.SetOut(_log);
        Player.m_localPlayer = new();
        _plugin.SendMessage("Awake");
    }

    /// <summary>
    /// xUnit builds a new instance per test, so each test has its own Awake and OnDestroy.
    /// </summary>
    public void Dispose() => _plugin.SendMessage("OnDestroy");

    private void Frame(float seconds)
    {
        Time.unscaledTime += seconds;
        _plugin.SendMessage("Update");
    }

    private float Gain(Skills.SkillType skill, Player player = null)
    {
        // One raise at factor 1 reveals the scaling in effect, such as 2.5 for Swords.
        Skills skills = new(player ?? Player.m_localPlayer);
        skills.RaiseSkill(skill);
        return skills.Gained[skill];
    }

    [Fact]
    public void LoadKeepsValuesAndSavesEverySkill()
    {
        Assert.Contains("Skills: Swords x2.5, Axes x0", _log.ToString());
        // Run was not in the file, so it is saved at its default of 1.
        Assert.Contains("\nRun = 1", File.ReadAllText(ConfigPath));
    }

    [Fact]
    public void GainsScaleForLocalPlayerOnly()
    {
        Assert.Equal(2.5f, Gain(Swords));
        Assert.Equal(1f, Gain(Swords, new()));
        Assert.Equal(0f, Gain(Axes));
    }

    [Fact]
    public void ReloadPollsEveryHalfSecondAndShowsMessage()
    {
        MessageHud.instance = new();
        Localization.instance.Language = "Spanish";
        Frame(1f);
        File.WriteAllText(ConfigPath, "[Skills]\nAxes = 2");
        // Write times are coarse: the edit sets its own.
        File.SetLastWriteTimeUtc(ConfigPath, DateTime.UtcNow.AddMinutes(1));
        // A quarter second after the first frame the edit is not yet applied; a second after that
        // frame, Axes reads 2.
        Frame(0.25f);
        Assert.Equal(0f, Gain(Axes));
        Frame(0.25f);
        Frame(0.5f);
        Assert.Equal(2f, Gain(Axes));
        // Swords stays 2.5 because the new file lacks it, and the HUD line is in Spanish.
        Assert.Equal("[Info:SkillGain] Skills: Swords x2.5, Axes x0\n[Info:SkillGain] Skills: Swords x2.5, Axes x2\n"
            + "[Center] Habilidades: Espadas x2.5, Hachas x2\n", _log.ToString());
    }

    [Fact]
    public void UnloadRestoresGains()
    {
        _plugin.SendMessage("OnDestroy");
        Assert.Equal(1f, Gain(Swords));
    }
}
