/*
 * Raises onGuideCompleted whenever the DragConsoleController found on enable reports a shot, and
 * listens only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

// A guide that is completed by the player's shot.
public class AimingGuideController : MonoBehaviour
{
	public UnityEvent onGuideCompleted;
	DragConsoleController dragConsoleController;
	UnityAction<float, float, Vector3> onShot;

	void OnEnable()
	{
		dragConsoleController = FindObjectOfType<DragConsoleController>();
		// Kept in a field so that OnDisable removes this same delegate.
		onShot = (a, b, c) => onGuideCompleted.Invoke();
		dragConsoleController.onShootable.AddListener(onShot);
	}

	void OnDisable()
	{
		dragConsoleController.onShootable.RemoveListener(onShot);
	}
}
