/*
 * Detects presses on this object's RectTransform. onTouchDown fires when a press starts inside the
 * rect. onClicked fires on release, but only when the press both started and ended inside.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class RectTransformTouch : MonoBehaviour
{
	RectTransform rect;
	public UnityEvent onTouchDown;
	public UnityEvent onClicked;
	bool isTouching = false;
	void Start ()
	{
		rect = GetComponent<RectTransform>();
		// Without a RectTransform the component removes itself.
		if(rect == null)
			Destroy(this);
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// The screen point is mapped through the main camera into world space, then into local
			// space to test it against the rect.
			Vector2 _worldClickedPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(rect.rect.Contains(transform.InverseTransformPoint(_worldClickedPoint)))
			{
				onTouchDown.Invoke();
				isTouching = true;
			}
		}

		if(Input.GetMouseButtonUp(0) && isTouching)
		{
			Vector2 _worldClickedPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(rect.rect.Contains(transform.InverseTransformPoint(_worldClickedPoint)))
				onClicked.Invoke();
			isTouching = false;
		}
	}
}
