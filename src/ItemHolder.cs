using UnityEngine;

/// <summary>
/// A shelf slot. normal is the item on the shelf; rotten is shown in its place when it is rotten or
/// missing; holder is the spot a rotten item returns to.
/// </summary>
public class ItemHolder : MonoBehaviour {
	public ItemType itemType;
	public GameObject normal;
	public GameObject rotten;
	public GameObject holder;

	/// <summary>
	/// Where the slot's item sits, in world space: a shelf item being bought returns here.
	/// </summary>
	public Vector3 normalPosition {
		get { return transform.position; }
	}
}
