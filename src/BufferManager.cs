using System.Collections.Generic;

/// <summary>
/// Values handed from one scene to the next; a var never set reads null.
/// </summary>
public static class BufferManager
{
    public enum Vars
    {
        FirstStart,
        GameMode,
        MixtureColor,
        NumberAnalyzis,
        NumberEndminiGame,
        NumberMiniGameSelected,
        NumberWantedMicrobe,
        numberNextMinigame
    }

    static readonly Dictionary<Vars, object> vars = new Dictionary<Vars, object>();

    public static void SetVar(Vars var, object value)
    {
        vars[var] = value;
    }

    public static object GetVar(Vars var)
    {
        object value;
        vars.TryGetValue(var, out value);
        return value;
    }
}
