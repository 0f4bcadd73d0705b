/*
 * Loads the Node_Logo prefab, places both lights at opposite heights and tweens them to the centre
 * while fading them in. After a hold it fades them out while sending them past each other, then
 * endGame destroys the node and invokes endGameCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LogoShadowBox : GameScript {
	private GameObject node;

	void Start() {
	}
	
	void Update () {
		
	}

	public override void startGame() {
		base.startGame();
		node = addNode("nodes/Node_Logo");
		if(node == null){
			return;
		}

		SCMachineScript machine = SCMachineScript.self;
		machine.LightIntensityA = 0f;
		machine.LightIntensityB = 0f;
		// Through the position setter, y 0.5 maps to local height 0.3*0.5+0.7 = 0.85 for A, and
		// -0.5 maps to 0.55 for B.
		machine.LightPositionA = new Vector2(0f, 0.5f);
		machine.LightPositionB = new Vector2(0f, -0.5f);
		
		Sequence s = DOTween.Sequence();
		s.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x, 4f, 1f));
		s.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x, 4f, 1f));
		// The joined 2s moves outlast the 1s fades, so the 3s interval starts at 2s. The exit ends
		// at 6s, when endGame runs.
		s.Join(DOTween.To(() => machine.LightPositionA, x => machine.LightPositionA = x, Vector2.zero, 2f));
		s.Join(DOTween.To(() => machine.LightPositionB, x => machine.LightPositionB = x, Vector2.zero, 2f));
		s.AppendInterval(3f);
		s.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x,0f, 1f));
		s.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x,0f, 1f));
		// The exit targets are swapped from the start positions, so A ends low and B ends high.
		s.Join(DOTween.To(() => machine.LightPositionA, x => machine.LightPositionA = x, new Vector2(0f, -0.5f), 1f));
		s.Join(DOTween.To(() => machine.LightPositionB, x => machine.LightPositionB = x, new Vector2(0f, 0.5f), 1f));
		s.AppendCallback(endGame);
	}

	void endGame(){
		GameObject.Destroy(node);
		if(endGameCallBack != null){
			endGameCallBack();
		}
	}
}
