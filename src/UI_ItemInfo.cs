/*
 * An empty component; InventoryManager.Close hides its GameObject.
 */
using UnityEngine;

public class UI_ItemInfo : MonoBehaviour
{
}
