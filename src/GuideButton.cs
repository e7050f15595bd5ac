/*
 * Resets the in-game guide flags, equips weapon 0 left-handed and opens the playing scene, so the
 * tutorial plays again.
 */
using UnityEngine;

public class GuideButton : MonoBehaviour {

	public void startGuide()
	{
		GuidePref.resetGuide();
		WeaponPref.weaponInfo[0].setActive();
		GamePref.setLeftHand(true);
		SceneManager.playingScene();
	}
}
