// Example host: does the loader's and the engine's part.
#:project ../src/SkillGain.csproj
#:property PublishAot=false
using UnityEngine;

Player.m_localPlayer = new();
MessageHud.instance = new();
// The first argument picks the language, English when none is given.
Localization.instance.Language = args.FirstOrDefault("English");
SkillGain.Plugin plugin = new();
plugin.SendMessage("Awake");
while (Console.ReadLine() is string line)
{
    // Each input line advances unscaled time by one second before Update.
    Time.unscaledTime++;
    plugin.SendMessage("Update");
    // A skill name raises that skill once for the local player and prints its gain.
    if (Enum.TryParse(line, out Skills.SkillType skill))
    {
        Skills skills = new(Player.m_localPlayer);
        skills.RaiseSkill(skill);
        Console.WriteLine($"{skill} +{skills.Gained[skill]:0.##}");
    }
}
plugin.SendMessage("OnDestroy");
