using System;
using System.Globalization;
using UnityEngine;

// A value kept in PlayerPrefs under its key; the default until it is set.
public class GamePreference<T>
{
	string key;
	T defaultValue;

	public GamePreference(string key, T defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public T getValue()
	{
		if(!PlayerPrefs.HasKey(key))
			return defaultValue;
		return (T)Convert.ChangeType(PlayerPrefs.GetString(key, string.Empty), typeof(T), CultureInfo.InvariantCulture);
	}

	public void setValue(T value)
	{
		PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
}
