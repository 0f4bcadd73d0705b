/*
 * Base for scripted sequences: subclasses override startGame and invoke endGameCallBack when done,
 * and addNode loads a Resources prefab and parents it under SCMachineScript.world2D at zero local
 * position and unit scale.
 */
using UnityEngine;

public class GameScript : MonoBehaviour {
	public delegate void voidCB();
	[HideInInspector]
	public voidCB endGameCallBack;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public virtual void startGame(){

	}

	public GameObject addNode(string name){
		GameObject clip = Resources.Load<GameObject>(name);
		GameObject inst = GameObject.Instantiate(clip);
		inst.transform.parent = SCMachineScript.self.world2D.transform;
		inst.transform.localPosition = Vector3.zero;
		inst.transform.localScale = Vector3.one;
		return inst;
	}
}
