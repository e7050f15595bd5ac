using UnityEngine;

public class AutomaticSpawnController : MonoBehaviour
{
	public bool forGuide;
	Vector3 originPosition;

	void Awake()
	{
		originPosition = transform.localPosition;
	}

	// Moves the spawner back to where it started.
	public void setOriginPosition()
	{
		transform.localPosition = originPosition;
	}
}
