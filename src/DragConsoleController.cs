using UnityEngine;
using UnityEngine.Events;

// The player aims by dragging and shoots on release: onShootable gets the drag (x, y) and its world start.
// A click without a drag does not shoot.
public class DragConsoleController : MonoBehaviour
{
	public UnityEvent<float, float, Vector3> onShootable;
	Vector3 dragStart;
	bool isDragging = false;

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			dragStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			isDragging = true;
		}

		if(Input.GetMouseButtonUp(0) && isDragging)
		{
			Vector3 drag = Camera.main.ScreenToWorldPoint(Input.mousePosition) - dragStart;
			if(drag.x != 0 || drag.y != 0)
				onShootable.Invoke(drag.x, drag.y, dragStart);
			isDragging = false;
		}
	}
}
