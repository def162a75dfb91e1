/*
 * Marks a jewel slot with a type and a position for scripts to read.
 */
using UnityEngine;

public class IndexJewels : MonoBehaviour {
	public int indexType;
	public int indexPos;
}
