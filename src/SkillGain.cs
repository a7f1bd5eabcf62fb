/*
 * Binds a 0 to 100 experience multiplier for each skill, patches skill raising so the local
 * player's gain factor is multiplied by it, and reloads the config whenever its file write time
 * changes. Awake binds, saves and records the write time before patching, and Update polls that
 * time every half second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace SkillGain;

[BepInPlugin(Guid, Name, Version)]
public class Plugin : BaseUnityPlugin
{
    public const string Guid = "zenmeria.SkillGain";
    public const string Name = "SkillGain";
    public const string Version = "1.0.1";
    private const string Section = "Skills";

    internal static readonly Dictionary<Skills.SkillType, ConfigEntry<float>> Multipliers = new();
    internal static ManualLogSource Log = null!;

    private Harmony? _harmony;
    private DateTime _configWrite;
    private float _nextPoll;

    private void Awake()
    {
        Log = Logger;

        // One slider per skill. The list comes from the game's own enum.
        AcceptableValueRange<float> range = new(0f, 100f);
        foreach (Skills.SkillType skill in Enum.GetValues(typeof(Skills.SkillType)))
        {
            if (skill is Skills.SkillType.None or Skills.SkillType.All)
                continue;

            Multipliers[skill] = Config.Bind(Section, skill.ToString(), 1f,
                new ConfigDescription($"{skill} experience multiplier. 1 is vanilla, 0 stops it.", range));
        }

        // Without this, setting an entry would write the file, and the next poll would see a new
        // write time and reload.
        Config.SaveOnConfigSet = false;
        Config.Save();
        // Recording the time after the save stops the first poll from reloading the file that was
        // just written.
        _configWrite = WriteTime();

        _harmony = new Harmony(Guid);
        _harmony.PatchAll();

        Log.LogInfo(Summary(false));
    }

    private void OnDestroy()
    {
        _harmony?.UnpatchSelf();
    }

    private static string Summary(bool localized)
    {
        // Only multipliers that are not exactly 1 are listed, so 1.5 shows as "x1.5" and 2 as
        // "x2".
        string changed = string.Join(", ", Multipliers
            .Where(kv => kv.Value.Value != 1f)
            .Select(kv => $"{(localized ? SkillName(kv.Key) : kv.Key.ToString())} x{kv.Value.Value:0.##}"));

        if (!localized)
            return changed.Length == 0 ? "Skills: all vanilla" : "Skills: " + changed;

        return changed.Length == 0
            ? Text.T("Skills: all vanilla", "Habilidades: todas normales")
            : Text.T("Skills: ", "Habilidades: ") + changed;
    }

    private static string SkillName(Skills.SkillType skill) =>
        Localization.instance.Localize($"$skill_{skill.ToString().ToLower()}");

    private DateTime WriteTime()
    {
        string path = Config.ConfigFilePath;
        // A missing file gives default, so repeated polls while it stays missing never reload.
        return File.Exists(path) ? File.GetLastWriteTimeUtc(path) : default;
    }

    // The config file is checked every half second and reloaded when it has been written
    private void Update()
    {
        // Unscaled time keeps polling even when the game's time scale is zero.
        if (Time.unscaledTime < _nextPoll)
            return;

        _nextPoll = Time.unscaledTime + 0.5f;

        DateTime write = WriteTime();
        if (write == _configWrite)
            return;

        _configWrite = write;
        Config.Reload();
        Log.LogInfo(Summary(false));

        if (Player.m_localPlayer != null && MessageHud.instance != null)
            MessageHud.instance.ShowMessage(MessageHud.MessageType.Center, Summary(true));
    }
}

[HarmonyPatch(typeof(Skills), nameof(Skills.RaiseSkill))]
internal static class RaiseSkillPatch
{
    /// <summary>
    /// Harmony fills ___m_player from the patched instance's m_player field, and factor is changed
    /// in place, so a factor of 1 with multiplier 2.5 becomes 2.5.
    /// </summary>
    private static void Prefix(Skills.SkillType skillType, ref float factor, Player ___m_player)
    {
        // Only the local player's skills are scaled
        if (___m_player == null || ___m_player != Player.m_localPlayer)
            return;

        if (Plugin.Multipliers.TryGetValue(skillType, out ConfigEntry<float> multiplier))
            factor *= multiplier.Value;
    }
}
