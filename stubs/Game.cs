// Plain stand-in for the game's own classes.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class Skills(Player player)
{
    public enum SkillType { None = 0, Swords, Axes, Run, All = 999 }

    public Player m_player = player;
    public readonly Dictionary<SkillType, float> Gained = new();

    /// <summary>
    /// Only adds the factor to a tally kept per instance, unlike the game, where raising a skill
    /// changes the player's skill level.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RaiseSkill(SkillType skillType, float factor = 1f) =>
        Gained[skillType] = Gained.TryGetValue(skillType, out float gained) ? gained + factor : factor;
}

public class Player
{
    public static Player? m_localPlayer;
}

public class MessageHud
{
    public enum MessageType { Center }

    public static MessageHud? instance;

    public void ShowMessage(MessageType type, string text) => Console.WriteLine($"[{type}] {text}");
}

public class Localization
{
    private static readonly Dictionary<string, string[]> Names = new()
        { ["$skill_swords"] = ["Swords", "Espadas"], ["$skill_axes"] = ["Axes", "Hachas"], ["$skill_run"] = ["Run", "Correr"] };

    public static readonly Localization instance = new();
    public string Language = "English";

    public string GetSelectedLanguage() => Language;

    public string Localize(string text) => Names.TryGetValue(text, out string[] names) ? names[Language == "Spanish" ? 1 : 0] : text;
}
