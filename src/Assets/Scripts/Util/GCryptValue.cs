/*
 * Keeps a value only in m_strCrypt, as its invariant-culture text XORed byte by byte with a
 * repeating fixed key and then Base64-encoded. The value property converts to and from that form
 * on each access. GCryptPlayerPrefs also uses Encode and Decode directly.
 */
using System;
using System.Text;

public class GCryptValue<T>
{
    static readonly byte[] g_Key = Encoding.UTF8.GetBytes("PzGCryptValue");

    string m_strCrypt = null;

    public GCryptValue()
    {
        value = default(T);
    }

    public GCryptValue(T initValue)
    {
        value = initValue;
    }

    public T value
    {
        get
        {
            string str = Decode(m_strCrypt);
            // Strings skip ChangeType, so a null string comes back as null.
            if (typeof(T) == typeof(string)) return (T)(object)str;
            return (T)Convert.ChangeType(str, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
        set
        {
            m_strCrypt = Encode(null == value ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public static string Encode(string str)
    {
        if (null == str) return null;
        byte[] data = Encoding.UTF8.GetBytes(str);
        // The key repeats through i % key length. Applying the same XOR twice restores the bytes,
        // which is why Decode mirrors Encode.
        for (int i = 0; i < data.Length; ++i) data[i] ^= g_Key[i % g_Key.Length];
        return Convert.ToBase64String(data);
    }

    public static string Decode(string str)
    {
        if (null == str) return null;
        // Text that is not Base64 throws FormatException.
        byte[] data = Convert.FromBase64String(str);
        for (int i = 0; i < data.Length; ++i) data[i] ^= g_Key[i % g_Key.Length];
        return Encoding.UTF8.GetString(data);
    }

    public override string ToString()
    {
        return Decode(m_strCrypt);
    }
}
