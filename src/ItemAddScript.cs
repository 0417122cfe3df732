/*
 * Button handler: Doit passes its target sprite and item name to CakeMakerManager.AddCakeItem.
 */
using UnityEngine;

public class ItemAddScript : MonoBehaviour
{
    public UISprite targetSprite;
    public string text;
    public void Doit()
    {
        CakeMakerManager.Instance.AddCakeItem(targetSprite, text);

    }

	void Start ()
	{
	   
	}
	
	void Update () {
	
	}
}
