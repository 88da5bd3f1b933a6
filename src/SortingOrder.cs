/*
 * Copies the serialized sorting order onto this object's Renderer on Awake, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortingOrder : MonoBehaviour
{
	[SerializeField] int sortingOrder;

	private void Awake()
	{
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
