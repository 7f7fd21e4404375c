using UnityEngine;
using System;

/// <summary>
/// The save data's own encoding. Values kept in memory are scrambled with IntToMomey and
/// FloatToMoney and read back with IntToView and FloatToView; both are one-to-one and leave 0 as 0,
/// so a field that starts at raw 0 reads as 0. The Des keys store the value they are given (already
/// encoded by the caller) DES encrypted in PlayerPrefs and give it back unchanged; the plain keys
/// store it as it is. An absent key, or one that does not decrypt, reads 0 ("" for a string).
/// </summary>
public static class DesCode
{
    // Odd, so multiplying by it is one-to-one on int; INT_MUL_INV undoes it.
    private const int INT_MUL = 0x2545F491;
    private static readonly int INT_MUL_INV = Inverse(INT_MUL);
    private const int INT_ROTATE = 13;
    // Sign bit and part of the mantissa, flipped on normal floats only.
    private const int FLOAT_MASK = unchecked((int)0x805A3C96);

    private const string KEY_SALT = "DesCode";
    private static readonly des des_code = new des();
    private static readonly md md_code = new md();

    #region In memory
    public static int IntToMomey(int plain)
    {
        unchecked
        {
            uint v = (uint)(plain * INT_MUL);
            return (int)((v << INT_ROTATE) | (v >> (32 - INT_ROTATE)));
        }
    }

    public static int IntToView(int encoded)
    {
        unchecked
        {
            uint v = (uint)encoded;
            v = (v >> INT_ROTATE) | (v << (32 - INT_ROTATE));
            return (int)v * INT_MUL_INV;
        }
    }

    /// <summary>
    /// Gives the encoded form of plain plus the value that encoded stands for.
    /// </summary>
    public static int IntAdd(int plain, int encoded)
    {
        return IntToMomey(unchecked(plain + IntToView(encoded)));
    }

    /// <summary>
    /// True when encoded is the encoded form of plain.
    /// </summary>
    public static bool IntEqual(int plain, int encoded)
    {
        return IntToMomey(plain) == encoded;
    }

    /// <summary>
    /// Zero, subnormal, infinite and NaN values pass unchanged; a normal value keeps its exponent,
    /// so it stays a normal finite float, and gets its sign and some mantissa bits flipped.
    /// Applying it twice gives the value back bit for bit.
    /// </summary>
    public static float FloatToMoney(float plain)
    {
        return FlipFloat(plain);
    }

    public static float FloatToView(float encoded)
    {
        return FlipFloat(encoded);
    }

    static float FlipFloat(float f)
    {
        int bits = FloatToBits(f);
        int exponent = (bits >> 23) & 0xFF;
        if (exponent == 0 || exponent == 0xFF)
        {
            return f;
        }
        return BitsToFloat(bits ^ FLOAT_MASK);
    }

    static int FloatToBits(float f)
    {
        return BitConverter.ToInt32(BitConverter.GetBytes(f), 0);
    }

    static float BitsToFloat(int bits)
    {
        return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
    }

    // Inverse modulo 2^32 of an odd number (Newton's iteration, each step doubles the exact bits).
    static int Inverse(int a)
    {
        unchecked
        {
            int x = a;
            for (int i = 0; i < 5; i++)
            {
                x *= 2 - a * x;
            }
            return x;
        }
    }
    #endregion

    #region Stored encrypted
    public static void SetDesInt(string key, int value)
    {
        PlayerPrefs.SetString(key, Encrypt(key, value.ToString()));
    }

    public static int GetDesInt(string key)
    {
        int value;
        if (int.TryParse(Decrypt(key), out value))
        {
            return value;
        }
        return 0;
    }

    /// <summary>
    /// The float goes in as its bits, so the value read back is exactly the one stored.
    /// </summary>
    public static void SetDesFloat(string key, float value)
    {
        SetDesInt(key, FloatToBits(value));
    }

    public static float GetDesFloat(string key)
    {
        return BitsToFloat(GetDesInt(key));
    }

    /// <summary>
    /// Removes the key whichever kind it was stored as.
    /// </summary>
    public static void DeleteDesKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    // Each key has its own DES key, taken from the MD5 sum of the key name, so a value copied
    // under another key does not decrypt.
    static string DesKey(string key)
    {
        return md_code.Md5Sum(KEY_SALT + key);
    }

    static string Encrypt(string key, string text)
    {
        return des_code.EncryptDES(text, DesKey(key));
    }

    // Gives null when the key is absent or its value does not decrypt (DecryptDES hands back its
    // input unchanged on failure).
    static string Decrypt(string key)
    {
        string stored = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(stored))
        {
            return null;
        }
        string text = des_code.DecryptDES(stored, DesKey(key));
        if (text == stored)
        {
            return null;
        }
        return text;
    }
    #endregion

    #region Stored plain
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    #endregion
}
