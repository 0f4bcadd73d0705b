/*
 * Loads the Node_LogoGB prefab and fades both lights from 0 up to 4 over 1s. After a 2s hold it
 * dims them to 0.1 over 0.5s, then endGame destroys the node and invokes endGameCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LogoMilavio : GameScript {
	private GameObject node;

	void Start() {
	}
	
	void Update () {
	}

	public override void startGame() {
		base.startGame();
		node = addNode("nodes/Node_LogoGB");
		// On this early return endGameCallBack is never invoked.
		if(node == null){
			return;
		}

		SCMachineScript machine = SCMachineScript.self;
		machine.LightIntensityA = 0f;
		machine.LightIntensityB = 0f;
		
		Sequence s = DOTween.Sequence();
		s.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x, 4f, 1f));
		s.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x, 4f, 1f));
		s.AppendInterval(2f);
		s.Append(DOTween.To(() => machine.LightIntensityA, x => machine.LightIntensityA = x,0.1f, 0.5f));
		s.Join(DOTween.To(() => machine.LightIntensityB, x => machine.LightIntensityB = x,0.1f, 0.5f));
		s.AppendCallback(endGame);
	}

	void endGame(){
		GameObject.Destroy(node);
		if(endGameCallBack != null){
			endGameCallBack();
		}
	}
}
