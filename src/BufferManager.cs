/*
 * Holds process-wide shared values: static selection flags and a color, plus an untyped dictionary
 * keyed by Vars in which GetVar returns null for any key never set.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BufferManager
{
    public enum Vars
    {
        Scores,
        HighScore,
        PatientType,
        CabinetState,
        Animal,
        Cabitet
    }
    public static Color colorGlass;
    public static bool isChooiceGlass;
    public static bool isChooiceLense;
    public static bool isChooiceCyberLens;
    private static Dictionary<Vars, object> buffer = new Dictionary<Vars, object>();
    public static object GetVar(Vars key)
    {
        if (buffer.ContainsKey(key))
        {
            return buffer[key];
        }
        return null;
    }
    /// <summary>
    /// Adds a new key or overwrites an existing one, so the last write wins; callers cast whatever
    /// object they read back.
    /// </summary>
    public static void SetVar(Vars key, object value)
    {
        if (buffer.ContainsKey(key))
            buffer[key] = value;
        else
            buffer.Add(key, value);
    }
}
