/*
 * Scrolls the mesh's main texture offset each frame at ucoef and vcoef units per second of game
 * time.
 */
using UnityEngine;

public class TexUVModulator : MonoBehaviour {
	public float ucoef;
	public float vcoef;
	Material material;

	void Start() {
		MeshRenderer renderer = GetComponent<MeshRenderer>(); 
		if( renderer != null ) {
			material = renderer.material;
		}
	}

	void Update() {
		if( material != null ) {
			material.mainTextureOffset = new Vector2(ucoef * Time.time, vcoef * Time.time);
		}
	}
}
