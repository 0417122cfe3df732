    using UnityEngine;

public class AnimationHelper : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Relies on IceCreamManager.Instance, which that manager sets in Awake.
    /// </summary>
    public void eventTrigger()
    {
        IceCreamManager.Instance.SendCustomerEnd();
    }
}
