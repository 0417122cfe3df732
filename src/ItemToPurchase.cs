using UnityEngine;

/// <summary>
/// A shopping-list entry; tick shows once it is bought.
/// </summary>
public class ItemToPurchase : MonoBehaviour {
	public ItemType itemType;
	public GameObject tick;
}
