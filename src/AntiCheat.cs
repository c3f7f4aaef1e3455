using UnityEngine;

/// <summary>
/// Protected saves over PlayerPrefs: each value is XORed char by char with encryptionKey and
/// stored as Base64 of its UTF-8 bytes, so saves are not plain text. Ints are stored as their
/// encoded decimal string. A key never set gives the default.
/// </summary>
public static class AntiCheat {

	public static char encryptionKey = '\n';

	public static int GetInt(string key, int defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		return int.Parse(Decode(PlayerPrefs.GetString(key)));
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static string GetString(string key, string defaultValue = "")
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		return Decode(PlayerPrefs.GetString(key));
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, Encode(value));
	}

	static string Xor(string value)
	{
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ encryptionKey);
		return new string(chars);
	}

	static string Encode(string value)
	{
		return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Xor(value)));
	}

	static string Decode(string data)
	{
		return Xor(System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(data)));
	}
}
