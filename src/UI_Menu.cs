/*
 * MainMenu activates the main page object.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour
{
	public GameObject mainPage;

	public void MainMenu()
	{
		mainPage.SetActive(true);
	}
}
