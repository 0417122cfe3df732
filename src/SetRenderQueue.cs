/*
 * Gives this object's renderer, or its particle system's renderer, a private material copy with a
 * custom render queue, and destroys that copy with the object.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
	public int renderQueue = 9000;
	private Material mMat;

	void Start() {
		Renderer ren = GetComponent<Renderer>();
		
		if (ren == null) {
			ParticleSystem ps = GetComponent<ParticleSystem> ();
			if (ps != null) {
				ren = ps.GetComponent<Renderer> ();
			}
		}

		if (ren != null) {
			// Copying the shared material leaves other objects that use it on their original
			// queue.
			mMat = new Material (ren.sharedMaterial);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
		}
	}

	void OnDestroy() {
		if (mMat != null) {
			Destroy (mMat);
		}
	}	
}
