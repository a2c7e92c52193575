// Stand-in for the game's extensible enums: values registered by name, compared by value.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class ExtEnumType
{
    public readonly List<string> entries = new();

    public int Count => entries.Count;
}

public abstract class ExtEnum<T> where T : ExtEnum<T>
{
    public static ExtEnumType values = new();

    // Runs T's static fields, so that the game's own values are registered before anyone counts them.
    static ExtEnum() => RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);

    public readonly string value;

    /// <summary>Registering a name that is there already keeps the one entry.</summary>
    protected ExtEnum(string value, bool register)
    {
        this.value = value;
        if (register && !values.entries.Contains(value))
            values.entries.Add(value);
    }

    /// <summary>The value's place among the registered names, -1 when it is not registered.</summary>
    public int Index => values.entries.IndexOf(value);

    public void Unregister() => values.entries.Remove(value);

    public override string ToString() => value;

    public override bool Equals(object obj) => obj is ExtEnum<T> other && other.value == value;

    public override int GetHashCode() => value.GetHashCode();

    public static bool operator ==(ExtEnum<T> a, ExtEnum<T> b) => a is null ? b is null : a.Equals(b);

    public static bool operator !=(ExtEnum<T> a, ExtEnum<T> b) => !(a == b);
}

public class SoundID : ExtEnum<SoundID>
{
    public static readonly SoundID None = new("None", true);
    public static readonly SoundID Lizard_Green_Foot_Grab = new("Lizard_Green_Foot_Grab", true);
    public static readonly SoundID Lizard_Green_Foot_Release = new("Lizard_Green_Foot_Release", true);
    public static readonly SoundID Lizard_PinkYellowRed_Foot_Grab = new("Lizard_PinkYellowRed_Foot_Grab", true);
    public static readonly SoundID Lizard_PinkYellowRed_Foot_Release = new("Lizard_PinkYellowRed_Foot_Release", true);
    public static readonly SoundID Lizard_Voice_Pink_A = new("Lizard_Voice_Pink_A", true);
    public static readonly SoundID Centipede_Shock = new("Centipede_Shock", true);
    public static readonly SoundID Slugcat_Regurgitate_Item = new("Slugcat_Regurgitate_Item", true);

    static SoundID()
    {
        foreach (var letter in "ABCDE")
        {
            new SoundID("Lizard_Voice_Red_" + letter, true);
            new SoundID("Lizard_Voice_White_" + letter, true);
        }
    }

    public SoundID(string value, bool register = false) : base(value, register)
    {
    }
}
