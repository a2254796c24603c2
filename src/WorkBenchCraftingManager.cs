/*
 * Show titles the panel with the recipe list's asset name before activating it; Hide deactivates
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkBenchCraftingManager : MonoBehaviour
{
	public Text title;

	public void Show(CraftingRecipeList list)
	{
		title.text = list.name;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
