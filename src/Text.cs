/*
 * Picks the Spanish string when the game language is Spanish.
 */
namespace SkillGain;

internal static class Text
{
    internal static string T(string en, string es) =>
        Localization.instance?.GetSelectedLanguage() == "Spanish" ? es : en;
}
