/*
 * startNode resets every listed Zone_NextNode and places the player at the second start point if
 * the static flag is set, or the default start otherwise. It then sets the lights, camera size and
 * a transparent title, disables pc2d and plays an intro tween. introEnd turns pc2d back on when
 * the tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Node1 : NodeBase {
	/// <summary>
	/// Static, so it is shared by every Node1 and persists across startNode calls; nothing in this
	/// class sets it.
	/// </summary>
	public static bool node1Use2ndStart = false;
	public List<Zone_NextNode> list_zoneNext;
	public Transform secondStartPoint;
	public SpriteRenderer title;
	void Start () {
	}

	void Update () {
	}

	public override void startNode (){
		foreach(Zone_NextNode zone in list_zoneNext){
			// Cleared so the exit zones can fire again each time the node starts.
			zone.triggered = false;
		}

		if(node1Use2ndStart){
			RunningWorld.self.player.transform.position = secondStartPoint.position;
		}else{
			putPlayerOnStartPos();
		}

		SCMachineScript machine = SCMachineScript.self;
		machine.LightIntensityA = 0.1f;
		machine.LightIntensityB = 0.1f;
		machine.LightSpotAngleB = 7f;
		machine.LightFocusB = new Vector2(-0.7f, -1f);

		machine.LightColorA = ColorCon.HexToRGB("D3FFFD");
		machine.LightColorB = ColorCon.HexToRGB("FEFFC6");
		machine.cam2d.orthographicSize = 4.6f;
		// Alpha 0 so the later tween can fade the title in.
		title.color = new Color(1f, 1f, 1f, 0f);

		RunningWorld.self.pc2d.enabled = false;
		Sequence tw = DOTween.Sequence();
		tw.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x, 4f, 4f));
		// B reaches 6 in 1s, but the joined 4s tweens make the group last 4s. The title fades in
		// from 5s to 7s, the zoom runs from 7s to 8s, and introEnd fires at 8s.
		tw.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x, 6f, 1f));
		tw.Join(DOTween.To(() => machine.LightFocusB, x => machine.LightFocusB = x, new Vector2(-0.3f, 0.5f), 4f));
		tw.AppendInterval(1f);
		tw.Append(DOTween.To(() => title.color, x => title.color = x, Color.white, 2f));
		tw.Append(machine.cam2d.DOOrthoSize(2.5f, 1f));
		tw.AppendCallback(introEnd);
	}

	void introEnd(){
		RunningWorld.self.pc2d.enabled = true;
	}
}
