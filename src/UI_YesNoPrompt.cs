/*
 * Shows a two-choice prompt: ShowPrompt sets the three texts, stores both callbacks and activates
 * the object, and Yes or No hides it, then runs the stored callback if one was given.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_YesNoPrompt : MonoBehaviour
{
	public Text text;
	public Text yesText;
	public Text noText;
	UnityAction yes;
	UnityAction no;

	public void ShowPrompt(string message, UnityAction yesAction, string yesLabel, UnityAction noAction, string noLabel)
	{
		text.text = message;
		yesText.text = yesLabel;
		noText.text = noLabel;
		yes = yesAction;
		no = noAction;
		Open(0.05f);
	}

	public void Yes()
	{
		// Hiding comes before the callback, so a callback that calls ShowPrompt again leaves the
		// new prompt visible.
		Close(0.05f);
		if (yes != null)
		{
			yes();
		}
	}

	public void No()
	{
		Close(0.05f);
		if (no != null)
		{
			no();
		}
	}

	// The time is the length of the open and close animations, which are not here.
	public void Open(float time)
	{
		gameObject.SetActive(true);
	}

	public void Close(float time)
	{
		gameObject.SetActive(false);
	}
}
