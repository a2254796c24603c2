/*
 * Shows or hides its own panel and keeps no state.
 */
using UnityEngine;

public class UI_SellScreen : MonoBehaviour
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
