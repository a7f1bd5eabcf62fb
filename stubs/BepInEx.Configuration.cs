// Small working replacement for BepInEx's config file, for float entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static System.Globalization.CultureInfo;

namespace BepInEx.Configuration;

public class ConfigFile(string configPath)
{
    private readonly Dictionary<(string Section, string Key), (ConfigDescription Description, ConfigEntry<float> Entry)> _entries = new();

    public string ConfigFilePath => configPath;
    public bool SaveOnConfigSet { get; set; } = true;

    /// <summary>
    /// Binds floats only and rereads the file without writing it, unlike BepInEx, whose Bind also
    /// saves when SaveOnConfigSet is on.
    /// </summary>
    public ConfigEntry<float> Bind(string section, string key, float defaultValue, ConfigDescription configDescription)
    {
        ConfigEntry<float> entry = new() { Value = defaultValue };
        _entries[($"[{section}]", key)] = (configDescription, entry);
        Load();
        return entry;
    }

    public void Reload()
    {
        Load();
        if (SaveOnConfigSet)
            Save();
    }

    public void Save() =>
        File.WriteAllLines(configPath, _entries.GroupBy(entry => entry.Key.Section).SelectMany(section => section
            .Select(entry => $"\n## {entry.Value.Description.Text}\n{entry.Key.Key} = {entry.Value.Entry.Value.ToString(InvariantCulture)}")
            .Prepend(section.Key)));

    // Entries that the file lacks keep their values.
    private void Load()
    {
        string section = "";
        foreach (string line in File.Exists(configPath) ? File.ReadAllLines(configPath) : [])
        {
            string[] pair = line.Split('=');
            if (line.StartsWith("["))
                section = line.Trim();
            else if (pair.Length == 2 && _entries.TryGetValue((section, pair[0].Trim()), out var bound))
                bound.Entry.Value = bound.Description.Range.Clamp(float.Parse(pair[1], InvariantCulture));
        }
    }
}

public class ConfigEntry<T>
{
    /// <summary>
    /// The setter is internal here, unlike BepInEx, where Value is public to set.
    /// </summary>
    public T Value { get; internal set; } = default!;
}

public class ConfigDescription(string description, AcceptableValueRange<float> acceptableValues)
{
    internal string Text => description;
    internal AcceptableValueRange<float> Range => acceptableValues;
}

public class AcceptableValueRange<T>(T minValue, T maxValue) where T : IComparable<T>
{
    internal T Clamp(T value) => value.CompareTo(minValue) < 0 ? minValue : value.CompareTo(maxValue) > 0 ? maxValue : value;
}
