/*
 * Helpers for delays and canvases; delayCoroutine runs only when it is passed to StartCoroutine.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public static class UniGOFunc
{
	public static IEnumerator delayCoroutine(Action action, float time)
	{
		yield return new WaitForSeconds(time);
		action();
	}

	// The canvas drawn over the others.
	public static GameObject uppderCanvas()
	{
		// OrderBy is stable, so among equal orders the canvas found last wins; with no canvas,
		// Last throws.
		return UnityEngine.Object.FindObjectsOfType<Canvas>().OrderBy(canvas => canvas.sortingOrder).Last().gameObject;
	}
}
