/*
 * Holds one public text string on a game object.
 */
using UnityEngine;

public class ButtonHelper : MonoBehaviour
{
    public string text;
}
