/*
 * Holds the two-light rig other scripts reach through the static self. Start records self, seeds
 * the position and focus lists, captures chip's position, resets the lights and finds the
 * Camera2D-tagged camera. Unless debug is set, it chains logoGBScript, then logoScript, then
 * defaultGameScript through their end callbacks. A properties drive lights[0] and B properties
 * drive lights[1]; position and focus setters clamp each axis to [-1,1], store the value and move
 * or aim the light, while the rest pass straight to the Light. Update jitters any lit intensity
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChipState{
	public int value;
	public int rotate;
	public ChipState(){
	}
}

public class SCMachineScript : MonoBehaviour {

	public const int reso_wd = 110;
	public const int reso_ht = 80;

	public const float LIGHT_X_MIN = -0.25f;
	public const float LIGHT_X_MAX = 0.5f;          //x轴范围
	/// <summary>
	/// A position x in [-1,1] becomes local z in [-0.5,0.5].
	/// </summary>
	public const float LIGHT_Z_RANGE = 0.5f;		//左右Z轴范围

	public const float LIGHT_Y_MIN = 0.4f;
	public const float LIGHT_Y_MAX = 1f;			//上下Y轴范围

	/// <summary>
	/// Null until this Start runs.
	/// </summary>
	public static SCMachineScript self;
	private List<Vector2> lightPositions;
	private List<Vector2> lightFocus;
	private Vector3 chipPosition;
	public Vector3 LIGHT_ZERO_POINT = Vector3.zero;

	public bool debug = false;
	/// <summary>
	/// Needs at least two entries, or the A and B properties throw ArgumentOutOfRangeException.
	/// </summary>
	public List<Light> lights;
	public GameScript logoGBScript;
	public GameScript logoScript;
	public GameScript defaultGameScript;
	public GameObject chip;
	public GameObject world2D;
	[HideInInspector]
	public Camera cam2d;

	void Start () {
		self = this;

		lightPositions = new List<Vector2>();
		lightPositions.Add(Vector2.zero);
		lightPositions.Add(Vector2.zero);
		lightFocus = new List<Vector2>();
		lightFocus.Add(Vector2.zero);
		lightFocus.Add(Vector2.zero);
		// Captured once, so focus aims at where chip was at Start even if it moves later.
		chipPosition = chip.transform.position;

		// Must follow the list setup, because the position and focus setters write into those
		// lists.
		resetValues();

		cam2d = GameObject.FindGameObjectWithTag("Camera2D").GetComponent<Camera>();
		// With debug set, no logo or game script is started.
		if(debug){
			return;
		}

		logoGBScript.endGameCallBack += onLogoGBEnds;
		logoGBScript.startGame();
	}

	public void resetValues(){
		LightIntensityA = 0f;
		LightIntensityB = 0f;
		LightPositionA = Vector2.zero;
		LightPositionB = Vector2.zero;
		LightFocusA = Vector2.zero;
		LightFocusB = Vector2.zero;
		LightColorA = Color.white;
		LightColorB = Color.white;
		LightSpotAngleA = 33f;
		LightSpotAngleB = 33f;
	}
	
	void Update () {
		// Only a lit light jitters, so one tweened to exactly 0 stays dark; each frame adds up to
		// ±0.01.
		if(LightIntensityA > 0f){
			LightIntensityA += Random.Range(-0.01f, 0.01f);
		}

		if(LightIntensityB > 0f){
			LightIntensityB += Random.Range(-0.01f, 0.01f);
		}
	}

	/// <summary>
	/// Runs when the first logo ends and starts the second, whose end starts the default game.
	/// </summary>
	void onLogoGBEnds(){
		logoScript.endGameCallBack += onLogoEnds;
		logoScript.startGame();
	}

	void onLogoEnds(){
		defaultGameScript.startGame();
	}

	public float LightIntensityA{
		get{return lights[0].intensity;}
		set{lights[0].intensity = value;}
	}
	public float LightIntensityB{
		get{return lights[1].intensity;}
		set{lights[1].intensity = value;}
	}
	public Vector2 LightPositionA{
		get{
			return lightPositions[0];
		}
		set{
			if(value.x < -1f) value.x = -1f;
			else if(value.x > 1f) value.x = 1f;
			if(value.y < -1f) value.y = -1f;
			else if(value.y > 1f) value.y = 1f;

			lightPositions[0] = value;

			// Keeps the light's current local x; only height and z follow the position.
			float x = lights[0].transform.localPosition.x;
			// y = 0.3*v.y + 0.7, so v.y of -1, 0 and 1 give 0.4, 0.7 and 1.0.
			float y = (LIGHT_Y_MAX - LIGHT_Y_MIN)/2f*value.y + LIGHT_Y_MIN + (LIGHT_Y_MAX - LIGHT_Y_MIN)/2f;
			// For example, value.x 0.6 gives z = 0.3.
			float z = value.x * LIGHT_Z_RANGE;

			lights[0].transform.localPosition = new Vector3(x, y, z);
		}
	}
	public Vector2 LightPositionB{
		get{
			return lightPositions[1];
		}
		set{
			if(value.x < -1f) value.x = -1f;
			else if(value.x > 1f) value.x = 1f;
			if(value.y < -1f) value.y = -1f;
			else if(value.y > 1f) value.y = 1f;

			lightPositions[1] = value;

			// Same mapping as LightPositionA, applied to lights[1].
			float x = lights[1].transform.localPosition.x;
			float y = (LIGHT_Y_MAX - LIGHT_Y_MIN)/2f*value.y + LIGHT_Y_MIN + (LIGHT_Y_MAX - LIGHT_Y_MIN)/2f;
			float z = value.x * LIGHT_Z_RANGE;
			
			lights[1].transform.localPosition = new Vector3(x, y, z);
		}
	}
	public Vector2 LightFocusA{
		get{
			return lightFocus[0];
		}
		set{
			if(value.x < -1f) value.x = -1f;
			else if(value.x > 1f) value.x = 1f;
			if(value.y < -1f) value.y = -1f;
			else if(value.y > 1f) value.y = 1f;
			
			lightFocus[0] = value;

			// Aims at most ±0.3 from chip on y and z; for example, focus (-0.3,-0.1) targets chip
			// + (0, -0.03, -0.09).
			Vector3 offset = chipPosition + new Vector3(0f, 0.3f * value.y, 0.3f * value.x);
			lights[0].transform.LookAt(offset);
		}
	}
	public Vector2 LightFocusB{
		get{
			return lightFocus[1];
		}
		set{
			if(value.x < -1f) value.x = -1f;
			else if(value.x > 1f) value.x = 1f;
			if(value.y < -1f) value.y = -1f;
			else if(value.y > 1f) value.y = 1f;
			
			lightFocus[1] = value;
			
			// Same aiming as LightFocusA, applied to lights[1].
			Vector3 offset = chipPosition + new Vector3(0f, 0.3f * value.y, 0.3f * value.x);
			lights[1].transform.LookAt(offset);
		}
	}
	public Color LightColorA{
		get{return lights[0].color;}
		set{lights[0].color = value;}
	}
	public Color LightColorB{
		get{return lights[1].color;}
		set{lights[1].color = value;}
	}
	public float LightSpotAngleA{
		get{return lights[0].spotAngle;}
		set{lights[0].spotAngle = value;}
	}
	public float LightSpotAngleB{
		get{return lights[1].spotAngle;}
		set{lights[1].spotAngle = value;}
	}

	public Vector2 getObjectScreenPos(GameObject go2D){
		// The Vector3 difference converts to Vector2, dropping z.
		Vector2 pos = go2D.transform.position - cam2d.transform.position;
		// Dividing by the half-height makes the top and bottom view edges 1 and -1; x spans
		// ±aspect.
		pos /= cam2d.orthographicSize;
		return pos;
	}
}
