/*
 * Open activates the options panel.
 */
using UnityEngine;

public class UI_Options : MonoBehaviour
{
	public void Open(float time)
	{
		gameObject.SetActive(true);
	}
}
