/*
 * Keeps the vegetable game manager's backward-move flag true only while this control is pressed.
 */
using UnityEngine;

public class ArrowLeft : MonoBehaviour {
	
	void OnPress(bool isPressed)
	{
		
		if(isPressed)
			GameManagerVegetables.instance.canMoveBackward = true;
		else
			GameManagerVegetables.instance.canMoveBackward = false;
		Debug.Log (isPressed);
	}
}
