using UnityEngine;

public class CoffeeParticlesHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs CoffeeManager.instance from Awake; the particles go under the donut at local z -100.
	/// </summary>
	public void AnimationTrigger(){
		GameObject go = NGUITools.AddChild (CoffeeManager.instance.donut.gameObject, CoffeeManager.instance.particles);
		go.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -100);
	}
}
