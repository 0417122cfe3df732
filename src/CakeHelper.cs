using UnityEngine;

public class CakeHelper : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Ends the current cake-making customer visit through CakeMakerManager.
    /// </summary>
    public void end()
    {
        CakeMakerManager.Instance.SendCustomerEnd();
    }
}
