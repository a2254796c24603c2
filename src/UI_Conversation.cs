/*
 * Only hides its own panel; nothing in it shows the panel.
 */
using UnityEngine;

public class UI_Conversation : MonoBehaviour
{
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
