using System;
using System.Globalization;

/// <summary>
/// The big number behind every score, cost and cash amount: a mantissa in [1, 10) times a power
/// of ten, so values run far past float's range (costs grow as 1.12^level). default(Super) is 0.
/// </summary>
[Serializable]
public struct Super : IComparable<Super>
{
    // Mantissa, 1 <= |M| < 10, or 0, or an infinity; the value is M * 10^E.
    public double M;

    public long E;

    public Super(float Value) : this((double)Value, 0)
    {
    }

    Super(double Mantissa, long Exponent)
    {
        M = Mantissa;
        E = Exponent;
        if (M == 0 || double.IsNaN(M) || double.IsInfinity(M))
        {
            // A negative zero would show as "-0".
            M = M == 0 ? 0 : M;
            E = 0;
            return;
        }
        int shift = (int)Math.Floor(Math.Log10(Math.Abs(M)));
        M /= Math.Pow(10, shift);
        E += shift;
        // Division can leave the mantissa a hair outside [1, 10).
        if (Math.Abs(M) >= 10) { M /= 10; E++; }
        else if (Math.Abs(M) < 1) { M *= 10; E--; }
    }

    public static implicit operator Super(int Value)
    {
        return new Super((double)Value, 0);
    }

    public static implicit operator Super(float Value)
    {
        return new Super(Value);
    }

    /// <summary>
    /// The value as a double; past double's range it is an infinity.
    /// </summary>
    double ToDouble()
    {
        if (E > 400) return M * double.PositiveInfinity;
        if (E < -400) return 0;
        return M * Math.Pow(10, E);
    }

    public static float ToFloat(Super Value)
    {
        return (float)Value.ToDouble();
    }

    public static Super operator +(Super A, Super B)
    {
        if (A.M == 0) return B;
        if (B.M == 0) return A;
        if (double.IsInfinity(A.M) || double.IsInfinity(B.M)) return new Super(A.ToDouble() + B.ToDouble(), 0);
        // The smaller term is scaled to the larger one's exponent; beyond 17 digits it vanishes.
        if (A.E < B.E) { Super T = A; A = B; B = T; }
        if (A.E - B.E > 17) return A;
        return new Super(A.M + B.M * Math.Pow(10, B.E - A.E), A.E);
    }

    public static Super operator -(Super A)
    {
        return new Super(-A.M, A.E);
    }

    public static Super operator -(Super A, Super B)
    {
        return A + -B;
    }

    public static Super operator *(Super A, Super B)
    {
        return new Super(A.M * B.M, A.E + B.E);
    }

    public static Super operator /(Super A, Super B)
    {
        if (B.M == 0) return new Super(A.M / 0.0, 0);
        return new Super(A.M / B.M, A.E - B.E);
    }

    public static Super operator +(Super A, float B) { return A + new Super(B); }

    public static Super operator -(Super A, float B) { return A - new Super(B); }

    public static Super operator *(Super A, float B) { return A * new Super(B); }

    public static Super operator /(Super A, float B) { return A / new Super(B); }

    public static Super operator *(float A, Super B) { return new Super(A) * B; }

    public int CompareTo(Super Other)
    {
        int sign = Math.Sign(M), otherSign = Math.Sign(Other.M);
        if (sign != otherSign) return sign.CompareTo(otherSign);
        if (sign == 0) return 0;
        bool infinite = double.IsInfinity(M), otherInfinite = double.IsInfinity(Other.M);
        if (infinite || otherInfinite) return infinite == otherInfinite ? 0 : (infinite ? sign : -sign);
        if (E != Other.E) return E > Other.E ? sign : -sign;
        return M.CompareTo(Other.M);
    }

    public static bool operator <(Super A, Super B) { return A.CompareTo(B) < 0; }

    public static bool operator >(Super A, Super B) { return A.CompareTo(B) > 0; }

    public static bool operator <=(Super A, Super B) { return A.CompareTo(B) <= 0; }

    public static bool operator >=(Super A, Super B) { return A.CompareTo(B) >= 0; }

    public static bool operator ==(Super A, Super B) { return A.CompareTo(B) == 0; }

    public static bool operator !=(Super A, Super B) { return A.CompareTo(B) != 0; }

    public static bool operator <(Super A, float B) { return A < new Super(B); }

    public static bool operator >(Super A, float B) { return A > new Super(B); }

    public static bool operator <=(Super A, float B) { return A <= new Super(B); }

    public static bool operator >=(Super A, float B) { return A >= new Super(B); }

    public static bool operator ==(Super A, float B) { return A == new Super(B); }

    public static bool operator !=(Super A, float B) { return A != new Super(B); }

    public override bool Equals(object Other)
    {
        return Other is Super && this == (Super)Other;
    }

    public override int GetHashCode()
    {
        return M.GetHashCode() ^ E.GetHashCode();
    }

    /// <summary>
    /// Base to the power of Exponent, worked out on logarithms so the result can pass float.
    /// </summary>
    public static Super Pow(float Base, int Exponent)
    {
        if (Exponent == 0) return new Super(1f);
        if (Base == 0) return new Super(0f);
        double log = Exponent * Math.Log10(Math.Abs((double)Base));
        double whole = Math.Floor(log);
        double sign = Base < 0 && Exponent % 2 != 0 ? -1 : 1;
        return new Super(sign * Math.Pow(10, log - whole), (long)whole);
    }

    /// <summary>
    /// Rounds to a whole number; past 17 digits every value is whole already.
    /// </summary>
    public static Super Round(Super Value)
    {
        if (Value.E > 17 || double.IsInfinity(Value.M)) return Value;
        return new Super(Math.Round(Value.ToDouble(), MidpointRounding.AwayFromZero), 0);
    }

    /// <summary>
    /// A cost or target made even: whole below 1000, three significant digits from there on.
    /// </summary>
    public static Super Even(Super Value)
    {
        if (Value.E < 3) return Round(Value);
        return new Super(Math.Round(Value.M * 100, MidpointRounding.AwayFromZero) / 100, Value.E);
    }

    public static Super Clamp(Super Value, Super Min, Super Max)
    {
        if (Value < Min) return Min;
        if (Value > Max) return Max;
        return Value;
    }

    public static Super Clamp(Super Value, float Min, float Max)
    {
        return Clamp(Value, new Super(Min), new Super(Max));
    }

    public static Super Lerp(Super From, Super To, float T)
    {
        T = Math.Min(Math.Max(T, 0f), 1f);
        return From + (To - From) * T;
    }

    /// <summary>
    /// The short form the screens show, as Game.ToUnit gives for an int: plain below 1000,
    /// otherwise hundredths cut (not rounded) and a unit symbol per power of 1000, e.g. "1.23K".
    /// </summary>
    public static string SuperString(Super Value)
    {
        if (Value.M < 0 || Value.E < 3 || double.IsInfinity(Value.M))
            return (Math.Floor(Value.ToDouble() * 100) * 0.01).ToString("F0");
        string[] Symbol = Game.UnitSymbols();
        long x = Value.E / 3;
        // Floor of the mantissa scaled to hundredths of the unit, e.g. 1.2399 * 10^3 gives 123.
        double hundredths = Math.Floor(Value.M * Math.Pow(10, Value.E % 3) * 100 + 1e-9);
        long StackCount = x / Symbol.Length;
        string LastPart = Symbol[x - StackCount * Symbol.Length];
        for (long i = 0; i < StackCount; i++)
            LastPart = LastPart + LastPart;
        return (hundredths * 0.01).ToString("F2") + LastPart;
    }

    public override string ToString()
    {
        return SuperString(this);
    }

    /// <summary>
    /// The saved form, "mantissa e exponent", which Parse reads back.
    /// </summary>
    public string ToSave()
    {
        return M.ToString("R", CultureInfo.InvariantCulture) + "e" + E.ToString(CultureInfo.InvariantCulture);
    }

    public static Super Parse(string Text)
    {
        if (string.IsNullOrEmpty(Text)) return new Super(0f);
        int split = Text.LastIndexOfAny(new[] { 'e', 'E' });
        double mantissa;
        long exponent;
        if (split > 0 && double.TryParse(Text.Substring(0, split), NumberStyles.Float, CultureInfo.InvariantCulture, out mantissa)
            && long.TryParse(Text.Substring(split + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out exponent))
            return new Super(mantissa, exponent);
        double plain;
        double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out plain);
        return new Super(plain, 0);
    }
}
