using UnityEngine;

public class CastManager : MonoBehaviour {
	public Camera cam2D;
	RenderTexture rt1;
	public GameObject plane;
	// Use this for initialization
	void Start () {
		setRenderCamera();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void setRenderCamera(){
		// The 2D camera renders into a 256x256 texture with a depth buffer, and that texture
		// replaces the main texture on the plane's material.
		rt1 = new RenderTexture(256, 256, 24);
		// Point filtering keeps the low-resolution pixels hard-edged when the plane is magnified.
		rt1.filterMode = FilterMode.Point;
		cam2D.targetTexture = rt1;
		plane.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", rt1);
	}

}
