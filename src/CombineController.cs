/*
 * Shows and hides its own panel, and a recipe list object that ShowRecipeList opens titled with
 * the tier's asset name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombineController : MonoBehaviour
{
	public GameObject recipeList;
	public Text recipeTitle;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ShowRecipeList(CombineTier tier)
	{
		recipeTitle.text = tier.name;
		recipeList.SetActive(true);
	}

	public void HideRecipeList()
	{
		recipeList.SetActive(false);
	}
}
