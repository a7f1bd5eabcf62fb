// Small working replacement for BepInEx's plug-in base.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx;

public class BepInPlugin(string guid, string name, string version) : Attribute
{
    public string GUID => guid;
    public string Name => name;
    public string Version => version;
}

public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
{
    protected BaseUnityPlugin()
    {
        BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
        Logger = new(info.Name);
        // Relative to the working directory, unlike BepInEx's own config path.
        Config = new(Directory.CreateDirectory("BepInEx/config") + $"/{info.GUID}.cfg");
    }

    protected ManualLogSource Logger { get; }
    public ConfigFile Config { get; }
}
