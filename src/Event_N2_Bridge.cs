/*
 * On the first player entry into its 2D trigger, moves b1 and b2 to the "2D" layer, fires the
 * bridge animator's "fall" trigger, zeroes the player motor's velocity and starts a tween on the
 * shared SCMachineScript lights. The tween dims both lights and then calls showEye, which turns
 * them into narrow red beams, pulses them and takes control from the player; showEyeEnd hands the
 * node's lights and player control back.
 */
using UnityEngine;
using DG.Tweening;

public class Event_N2_Bridge : MonoBehaviour {
	public GameObject b1;
	public GameObject b2;
	public SpriteRenderer n2_env;
	public Animator ani_bridge;
	/// <summary>
	/// One-shot latch: it is never cleared here, so the event plays once per component instance.
	/// </summary>
	private bool triggered = false;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter2D(Collider2D col){
		if(triggered){return;}
		if(col.gameObject.CompareTag("Player")){
			triggered = true;
			b1.layer = LayerMask.NameToLayer("2D");
			b2.layer = LayerMask.NameToLayer("2D");
			ani_bridge.SetTrigger("fall");
			SCMachineScript machine = SCMachineScript.self;
			Sequence tw = DOTween.Sequence();
			// Timing: 0.3s wait, then both lights fall to 0.01 together over 0.5s, then a 1s hold,
			// so showEye runs about 1.8s after entry.
			tw.AppendInterval(0.3f);
			tw.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x, 0.01f, 0.5f));
			tw.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x, 0.01f, 0.5f));
			tw.AppendInterval(1f);
			tw.AppendCallback(showEye);
			// Runs at once, before any of the tween steps.
			RunningWorld.self.pc2d.GetComponent<PlatformerMotor2D>().velocity = Vector2.zero;
		}
	}

	void showEye(){
		print("showEye");
		n2_env.enabled = false;
		// The cast throws InvalidCastException if the current node is not a Node2.
		Node2 n2 = (Node2)RunningWorld.self.curNode;
		n2.lightBFollowPlayer = false;
		
		SCMachineScript machine = SCMachineScript.self;
		machine.LightSpotAngleA = 4f;
		machine.LightSpotAngleB = 4f;
		machine.LightColorA = Color.red;
		machine.LightColorB = Color.red;
		machine.LightFocusA = new Vector2(-0.3f, -0.1f);
		machine.LightFocusB = new Vector2(0.3f, -0.1f);

		Sequence tw = DOTween.Sequence();
		// Pulse: up to 7 over 1s, hold 2s, down to 0 over 0.5s, so showEyeEnd fires 3.5s after
		// showEye.
		tw.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x, 7f, 1f));
		tw.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x, 7f, 1f));
		tw.AppendInterval(2f);
		tw.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x, 0f, 0.5f));
		tw.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x, 0f, 0.5f));
		tw.AppendCallback(showEyeEnd);

		RunningWorld.self.pc2d.playerInControl = false;
	}

	void showEyeEnd(){
		n2_env.enabled = true;
		Node2 n2 = (Node2)RunningWorld.self.curNode;
		n2.lightBFollowPlayer = true;
		// Called after the follow flag is set back.
		n2.restoreLights();
		RunningWorld.self.pc2d.playerInControl = true;
	}
}
