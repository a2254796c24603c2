/*
 * Holds image bytes in one public field and has no methods.
 */
using UnityEngine;

public class Screenshot : MonoBehaviour
{
	public byte[] ImageData;
}
