// Stand-in for the encrypted prefs script: values go through PlayerPrefs under a hashed key and
// in an encoded form, so they are not kept as plain text.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class EncryptedPlayerPrefs
{
	static string Key(string key)
	{
		using (MD5 md5 = MD5.Create())
		{
			return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(key))).Replace("-", "").ToLowerInvariant();
		}
	}

	static string Encode(string value)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
	}

	static string Decode(string key)
	{
		string stored = PlayerPrefs.GetString(Key(key), null);
		return stored == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(stored));
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(Key(key));
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		string v = Decode(key);
		return v == null ? defaultValue : int.Parse(v);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetString(Key(key), Encode(value.ToString()));
	}

	public static string GetString(string key, string defaultValue = "")
	{
		return Decode(key) ?? defaultValue;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(Key(key), Encode(value));
	}
}
