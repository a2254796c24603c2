/*
 * Shows or hides its own GameObject and keeps no other state.
 */
using UnityEngine;

public class CraftingManager : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
