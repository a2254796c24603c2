/*
 * Hide turns the panel off at once.
 */
using UnityEngine;

public class UI_Teleporting : MonoBehaviour
{
	public void Hide(bool animate)
	{
		gameObject.SetActive(false);
	}
}
