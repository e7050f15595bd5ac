/// <summary>
/// Persistent tutorial flags, each defaulting to false. resetGuide clears the aim, boom and super
/// damage flags but leaves the start-menu flag as it is.
/// </summary>
public static class GuidePref
{
	public static GameBooleanPreference isStartGuideShow = new GameBooleanPreference("StartGuideKey", false);
	public static GameBooleanPreference isAimGuideShow = new GameBooleanPreference("AimGuideKey", false);
	public static GameBooleanPreference isBoomGuideShow = new GameBooleanPreference("BoomGuideKey", false);
	public static GameBooleanPreference isSuperDamageGuideShow = new GameBooleanPreference("AimItemKey", false);

	public static void resetGuide()
	{
		isAimGuideShow.setValue(false);
		isBoomGuideShow.setValue(false);
		isSuperDamageGuideShow.setValue(false);
	}
}
