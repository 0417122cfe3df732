using UnityEngine;

public class CurrencyType : MonoBehaviour {
    /// <summary>
    /// Denominations. A note fits a slot only when both hold the same value.
    /// </summary>
    public enum Currency { ONE, TWO, FIVE, TEN, TWENTY, FIFTY }
    public Currency currency;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
