/*
 * Runs the in-game tutorial as one coroutine. After a few short waits it plays the aim, boom and
 * super damage guides in that order, skipping each one whose GuidePref flag is already set. Each
 * guide starts by activating its child object alone among its siblings and registering a
 * completion callback; the callback saves the flag and releases the coroutine's polling loop. If
 * at least one guide ran, a congratulation view is shown, and the controller then deactivates
 * itself. The static inGuide flag is true while this object is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class GamePlayGuideController : MonoBehaviour {
	public AimingGuideController aimGuide;
	public BoomGuideController boomGuide;
	public SuperDamageGuideController superDamageGuide;
	public ItemPanelButton itemPanelButton;
	public Transform congratulationView;
	public static bool inGuide = false;

	void Start () {
		StartCoroutine(startGuide());
	}

	IEnumerator startGuide()
	{
		inGuide = false;
		
		// Two waits plus end-of-frame yields make the guides begin only after a couple of frames
		// have passed.
		yield return new WaitForSeconds(0.01f);
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(0.01f);
		yield return new WaitForEndOfFrame();
		bool _isGuiding = false;
		inGuide = true;

		// Aim guide
		if(!GuidePref.isAimGuideShow.getValue())
		{
			// The aim guide needs weapon identify 0 in the PlayingScene. If either differs, it
			// activates weapon 0, sets the left hand and requests the playing scene before
			// continuing.
			if(WeaponPref.getCurrentActiveWeapon().identify != 0 || !gameObject.scene.name.Equals("PlayingScene", StringComparison.OrdinalIgnoreCase))
			{
				WeaponPref.weaponInfo[0].setActive();
				GamePref.setLeftHand(true);
				SceneManager.playingScene();
				yield return new WaitForEndOfFrame();
				yield return null;
			}
			_isGuiding = true;
			bool _guideCompleted = false;
			startAimingGuide(() => {
				_guideCompleted = true;
			});
			// Polls every 0.1 s until the guide's callback sets the local flag.
			while (!_guideCompleted)
				yield return new WaitForSeconds(0.1f);
			yield return new WaitForSeconds(0.5f);
		}

		// Boom guide
		if(!GuidePref.isBoomGuideShow.getValue())
		{
			_isGuiding = true;
			bool _guideCompleted = false;
			startBoomGuide(() => {
				_guideCompleted = true;
			});
			while(!_guideCompleted)
				yield return new WaitForSeconds(0.1f);
			// The pause after the boom guide is 1 s, or 3 s if the player died during it.
			if(PlayingSceneController.instance.playerAlive)
				yield return new WaitForSeconds(1f);
			else
				yield return new WaitForSeconds(3f);
		}

		// Super damage guide
		if(!GuidePref.isSuperDamageGuideShow.getValue())
		{
			_isGuiding = true;
			bool _guideCompleted = false;
			// The item panel is opened before the super damage guide is shown.
			itemPanelButton.showPanel();
			startSuperDamageGuide(() => {
				_guideCompleted = true;
			});
			while(!_guideCompleted) {
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0f);
		}

		if(_isGuiding)
		{
			yield return new WaitForSeconds(0.8f);
			congratulationView.gameObject.SetActive(true);
			Debug.Log("Done guide");
		}
		gameObject.SetActive(false);
	}

	void OnEnable() {
		inGuide = true;
	}

	void OnDisable() {
		inGuide = false;
	}

	void startAimingGuide(Action onGuideCompleted)
	{
		// Clearing listeners first means only this run's callback fires. The flag is saved before
		// the coroutine is released.
		aimGuide.onGuideCompleted.RemoveAllListeners();
		aimGuide.onGuideCompleted.AddListener(() => {
			GuidePref.isAimGuideShow.setValue(true);
			onGuideCompleted();
		});
		SingleActive(aimGuide.transform);
	}

	void startBoomGuide(Action onGuideCompleted)
	{
		boomGuide.onGuideCompleted.RemoveAllListeners();
		boomGuide.onGuideCompleted.AddListener(() => {
			GuidePref.isBoomGuideShow.setValue(true);
			onGuideCompleted();
		});
		SingleActive(boomGuide.transform);
	}

	void startSuperDamageGuide(Action onGuideCompleted)
	{
		superDamageGuide.onGuideCompleted.RemoveAllListeners();
		superDamageGuide.onGuideCompleted.AddListener(() => {
			GuidePref.isSuperDamageGuideShow.setValue(true);
			onGuideCompleted();
		});
		SingleActive(superDamageGuide.transform);
	}

	/// <summary>
	/// Deactivates every sibling under the same parent and activates child, so exactly one guide
	/// view is on. child must have a parent.
	/// </summary>
	void SingleActive(Transform child) {
		foreach (Transform item in child.parent)
		{
			if(item != child)
				item.gameObject.SetActive(false);
		}
		child.gameObject.SetActive(true);
	}
}
