/*
 * Shows the start-menu play button guide at most once. After a frame, it activates the guide
 * unless GuidePref.isStartGuideShow is already set. It then polls until the guide reports
 * completion and finally deactivates itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StartMenuGuideController : MonoBehaviour
{
	public PlayButtonGuideController playButtonGuide;
	void Start ()
	{
		StartCoroutine(startGuide());
	}

	IEnumerator startGuide()
	{
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(0f);
		if(!GuidePref.isStartGuideShow.getValue())
		{
			bool _guideCompleted = false;
			startPlayButtonGuide(() => {
				_guideCompleted = true;
			});
			while (!_guideCompleted)
				yield return new WaitForSeconds(0.1f);
			yield return new WaitForSeconds(0f);
		}
		gameObject.SetActive(false);
	}

	void startPlayButtonGuide(Action onGuideCompleted)
	{
		// Listeners are cleared first so only this callback runs. It saves the flag before
		// releasing the polling loop.
		playButtonGuide.onGuideCompleted.RemoveAllListeners();
		playButtonGuide.onGuideCompleted.AddListener(() => {
			GuidePref.isStartGuideShow.setValue(true);
			onGuideCompleted();
			Debug.Log("Completed start guide");
		});
		SingleActive(playButtonGuide.transform);
	}

	/// <summary>
	/// Turns off every sibling and turns on child; child must have a parent.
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
