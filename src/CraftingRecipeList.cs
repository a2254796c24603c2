/*
 * An asset type with no fields; WorkBenchCraftingManager titles itself with its name.
 */
using UnityEngine;

public class CraftingRecipeList : ScriptableObject
{
}
