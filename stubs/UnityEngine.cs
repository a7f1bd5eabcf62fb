// Plain stand-in for the engine.
using static System.Reflection.BindingFlags;

namespace UnityEngine;

public class MonoBehaviour
{
    /// <summary>
    /// A missing method is ignored here, unlike Unity's default, which logs an error.
    /// </summary>
    public void SendMessage(string methodName) => GetType().GetMethod(methodName, Instance | Public | NonPublic)?.Invoke(this, null);
}

public static class Time
{
    public static float unscaledTime;
}
