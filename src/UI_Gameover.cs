/*
 * Show sets the text, for example "Score 120", a new line, then "Zone 1 (survival)", and then
 * shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Gameover : MonoBehaviour
{
	public Text text;

	public void Show(int score, int zone, bool survival)
	{
		text.text = "Score " + score + "\nZone " + zone + (survival ? " (survival)" : "");
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
