using UnityEngine;
using UnityEngine.UI;

// Shows how many of its item the player has in its Text.
public class ItemNumberCountController : MonoBehaviour
{
	public ItemPref.Item item;

	public void UpdateNumberCount()
	{
		GetComponent<Text>().text = ItemPref.getItem(item).ToString();
	}
}
