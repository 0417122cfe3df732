/*
 * Holds the trolley slots; FreshDragScript puts each accepted item in the first empty one.
 */
using UnityEngine;

public class PurchaseTrolly : MonoBehaviour {

	public GameObject[] Positions;
}
