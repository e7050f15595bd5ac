/// <summary>
/// Wraps Unity's scene loading to switch to the scene named PlayingScene.
/// </summary>
public static class SceneManager
{
	public static void playingScene()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("PlayingScene");
	}
}
