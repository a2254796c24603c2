/*
 * ShowDefaultSpin only activates the spinner's GameObject.
 */
using UnityEngine;

public class UI_GiftSpinner : MonoBehaviour
{
	public void ShowDefaultSpin()
	{
		gameObject.SetActive(true);
	}
}
