/*
 * An asset type with no fields; ShowRecipeList uses only its name.
 */
using UnityEngine;

public class CombineTier : ScriptableObject
{
}
