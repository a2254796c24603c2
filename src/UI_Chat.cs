/*
 * ChatMessage appends each message plus a line break; HideActions(true) hides the actions object,
 * and false shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Chat : MonoBehaviour
{
	public Text text;
	public GameObject actions;

	public void ChatMessage(string message)
	{
		text.text += message + "\n";
	}

	public void HideActions(bool hide)
	{
		actions.SetActive(!hide);
	}
}
