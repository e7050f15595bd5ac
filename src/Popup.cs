/*
 * Hiding destroys the popup's whole game object rather than deactivating it.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
	public void hide()
	{
		Destroy(gameObject);
	}
}
