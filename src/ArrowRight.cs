/*
 * Keeps the vegetable game manager's forward-move flag true only while this control is pressed.
 */
using UnityEngine;

public class ArrowRight : MonoBehaviour {
	
	void OnPress(bool isPressed)
	{
		if(isPressed)
			GameManagerVegetables.instance.canMoveForward = true;
		else
			GameManagerVegetables.instance.canMoveForward = false;
		Debug.Log (isPressed);
	}
}
