// Small working replacement for BepInEx's log source, on the console.
namespace BepInEx.Logging;

public class ManualLogSource(string sourceName)
{
    public void LogInfo(object data) => System.Console.WriteLine($"[Info:{sourceName}] {data}");
}
