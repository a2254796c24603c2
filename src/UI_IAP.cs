using UnityEngine;

// Shows the packs for sale; nothing is bought here.
public class UI_IAP : MonoBehaviour
{
	public GameObject gemPacks;
	public GameObject otherPacks;

	public void Show()
	{
		gameObject.SetActive(true);
		gemPacks.SetActive(true);
		otherPacks.SetActive(true);
	}

	public void GemsOnly()
	{
		otherPacks.SetActive(false);
	}
}
