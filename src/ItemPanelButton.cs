/*
 * Shows the item panel by activating its game object.
 */
using UnityEngine;

public class ItemPanelButton : MonoBehaviour
{
	public Transform itemPanel;

	public void showPanel()
	{
		itemPanel.gameObject.SetActive(true);
	}
}
