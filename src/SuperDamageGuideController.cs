/*
 * Drives the super damage tutorial while enabled. It freezes the automatic stickman, hides every
 * item spawner and shows an explanation view, which closes when closeTouch is clicked. Once the
 * view is closed, the next shootable drag from DragConsoleController raises onGuideCompleted.
 * OnDisable removes both listeners, clears forGuide and re-enables any spawners that still exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class SuperDamageGuideController : MonoBehaviour
{
	public RectTransformTouch closeTouch;
	public Transform superDamageGuideView;
	public UnityEvent onGuideCompleted;

	UnityAction onAction = () => {};
	ItemSpawnController[] itemSpawnedControllers;
	DragConsoleController dragConsoleController;
	UnityAction<float, float, Vector3> ondraged = (a, b, c) => {};
	AutomaticSpawnController automaticSpawnController;

	void Start ()
	{
		
	}

	IEnumerator workUntil(Func<bool> haveToDo)
	{
		while(haveToDo())
			yield return new WaitForSeconds(0.1f);
	}
	void OnEnable()
	{
		blockAutomaticStickman();
		itemSpawnedControllers = FindObjectsOfType<ItemSpawnController>();
		foreach (ItemSpawnController _itemSpawnedController in itemSpawnedControllers)
		{
			_itemSpawnedController.gameObject.SetActive(false);
		}

		dragConsoleController = FindObjectOfType<DragConsoleController>();
		// Drags while the view is still open are ignored, so the player has to close it first.
		ondraged = (a, b, c) => {if(!superDamageGuideView.gameObject.activeInHierarchy)onGuideCompleted.Invoke();};
		dragConsoleController.onShootable.AddListener(ondraged);
		onAction = () => superDamageGuideView.gameObject.SetActive(false);
		closeTouch.onClicked.AddListener(onAction);
		superDamageGuideView.gameObject.SetActive(true);
	}

	void enablePlayerGuide()
	{
	}

	void disablePlayerGuide()
	{
	}

	void blockAutomaticStickman()
	{
		automaticSpawnController = FindObjectOfType<AutomaticSpawnController>();
		automaticSpawnController.setOriginPosition();
		// The AutomaticStickmanController component is destroyed, and enableAutomaticStickman only
		// clears forGuide without adding it back.
		Destroy(automaticSpawnController.GetComponentInChildren<AutomaticStickmanController>());
		automaticSpawnController.forGuide = true;
	}

	void enableAutomaticStickman()
	{
		automaticSpawnController.forGuide = false;
	}

	void OnDisable()
	{
		// OnDisable uses the controllers found in OnEnable, so it relies on OnEnable having run
		// first.
		dragConsoleController.onShootable.RemoveListener(ondraged);
		closeTouch.onClicked.RemoveListener(onAction);
		enableAutomaticStickman();
		foreach (ItemSpawnController _itemSpawnedController in itemSpawnedControllers)
		{
			// Spawners destroyed in the meantime are skipped.
			if(_itemSpawnedController != null)
				_itemSpawnedController.gameObject.SetActive(true);
		}
	}
}
