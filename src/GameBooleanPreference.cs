/// <summary>
/// A boolean GamePreference that adds nothing to its base.
/// </summary>
public class GameBooleanPreference : GamePreference<bool>
{
	public GameBooleanPreference(string key, bool defaultValue) : base(key, defaultValue)
	{
	}
}
