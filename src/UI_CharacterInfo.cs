/*
 * Shows or hides its own panel; it keeps no state.
 */
using UnityEngine;

public class UI_CharacterInfo : MonoBehaviour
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
