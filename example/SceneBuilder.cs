// The host's part that Unity's editor plays: it builds the scene and the prefabs that the scripts
// load, and joins the fields that the editor would.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public static class SceneBuilder {
	/// <summary>
	/// Clears the scene and every tween, then builds the light box, the 2D camera and the cast.
	/// </summary>
	public static SCMachineScript Build(){
		// Clearing first lets Build run again in one process, as each test does, with no objects
		// or tweens left from the last scene.
		Engine.Clear();
		DOTween.KillAll();
		// Layer 8 is named "2D", so a lookup by that name gives 8. The bridge test expects b1 and
		// b2 on layer 8.
		LayerMask.layerNames[8] = "2D";

		GameObject machineObject = new GameObject("Machine");
		SCMachineScript machine = machineObject.AddComponent<SCMachineScript>();
		machine.logoGBScript = machineObject.AddComponent<LogoMilavio>();
		machine.logoScript = machineObject.AddComponent<LogoShadowBox>();
		machine.defaultGameScript = machineObject.AddComponent<RunningGame>();
		// Index 0 is light A and index 1 is light B; Program.Status and the tests rely on that
		// order.
		machine.lights = new List<Light>{
			Child(machineObject, "Light A", new Vector3(-1f, 1f, 0f)).AddComponent<Light>(),
			Child(machineObject, "Light B", new Vector3(1f, 1f, 0f)).AddComponent<Light>()
		};
		machine.chip = Child(machineObject, "Chip", Vector3.zero);
		machine.world2D = Child(machineObject, "World2D", Vector3.zero);

		GameObject camera2D = new GameObject("Camera2D");
		camera2D.tag = "Camera2D";
		// The tests expect the camera to keep z = -15 while it follows the player.
		camera2D.transform.position = new Vector3(0f, 0f, -15f);
		Camera cam = camera2D.AddComponent<Camera>();
		camera2D.AddComponent<Camera2DFilter>().shader = new Shader();

		CastManager cast = new GameObject("Cast").AddComponent<CastManager>();
		cast.cam2D = cam;
		cast.plane = Child(cast.gameObject, "Plane", Vector3.zero);
		cast.plane.AddComponent<MeshRenderer>();

		Resources.Add("nodes/Node_LogoGB", () => Sprite(null, "Node_LogoGB", Vector3.zero).gameObject);
		Resources.Add("nodes/Node_Logo", () => Sprite(null, "Node_Logo", Vector3.zero).gameObject);
		Resources.Add("nodes/GameWorld_Running", RunningWorldPrefab);
		return machine;
	}

	/// <summary>
	/// The running world: the player, the camera's area, and the three areas side by side, each
	/// 20 wide, with their exit zones at their right ends.
	/// </summary>
	static GameObject RunningWorldPrefab(){
		GameObject root = new GameObject("GameWorld_Running");
		RunningWorld world = root.AddComponent<RunningWorld>();
		world.player = Child(root, "Player", Vector3.zero);
		world.player.tag = "Player";
		world.pc2d = world.player.AddComponent<PlayerController2D>();
		world.player.AddComponent<PlatformerMotor2D>();
		world.player.AddComponent<BoxCollider2D>();

		// Centred at x 30 and 60 × 12 in size, the area spans x 0..60 and y -6..6. That covers the
		// three 20-wide areas at x 0, 20 and 40.
		GameObject area = Child(root, "CameraArea", new Vector3(30f, 0f, 0f));
		area.AddComponent<RunningCamera>();
		area.AddComponent<BoxCollider2D>().size = new Vector2(60f, 12f);

		Node1 node1 = Area<Node1>(root, "Node1", 0f);
		Node2 node2 = Area<Node2>(root, "Node2", 20f);
		Node3 node3 = Area<Node3>(root, "Node3", 40f);
		node1.list_zoneNext = Zones(node1, "Zone1to2", node2);
		node2.list_zoneNext = Zones(node2, "Zone2to3", node3);
		// Node3's exit leads back to Node1, which closes the loop.
		node3.list_zoneNext = Zones(node3, "Zone3to1", node1);
		// Where the player starts when Node1 is reached from Node3, instead of StartPos at x 2.
		node1.secondStartPoint = Child(node1.gameObject, "SecondStart", new Vector3(10f, 0f, 0f)).transform;
		node1.title = Sprite(node1.gameObject, "Title", new Vector3(5f, 3f, 0f));

		GameObject bridge = Child(node2.gameObject, "Bridge", new Vector3(10f, 0f, 0f));
		Event_N2_Bridge bridgeEvent = bridge.AddComponent<Event_N2_Bridge>();
		bridgeEvent.b1 = Child(bridge, "b1", new Vector3(-1f, 0f, 0f));
		bridgeEvent.b2 = Child(bridge, "b2", new Vector3(1f, 0f, 0f));
		bridgeEvent.n2_env = Sprite(node2.gameObject, "Environment", Vector3.zero);
		bridgeEvent.ani_bridge = bridge.AddComponent<Animator>();
		bridge.AddComponent<BoxCollider2D>();

		world.initialNode = node1;
		return root;
	}

	static T Area<T>(GameObject root, string name, float x) where T : NodeBase, new(){
		GameObject area = Child(root, name, new Vector3(x, 0f, 0f));
		// Every area starts inactive; the tests expect the current one to be active and the one
		// left behind to be inactive.
		area.SetActive(false);
		T node = area.AddComponent<T>();
		node.startpos = Child(area, "StartPos", new Vector3(2f, 0f, 0f)).transform;
		return node;
	}

	static List<Zone_NextNode> Zones(NodeBase owner, string name, NodeBase next){
		// Local x 19 puts each exit one unit short of its area's right end: world x 19, 39 and 59.
		GameObject zone = Child(owner.gameObject, name, new Vector3(19f, 0f, 0f));
		zone.AddComponent<BoxCollider2D>();
		Zone_NextNode zoneNext = zone.AddComponent<Zone_NextNode>();
		zoneNext.nextNode = next;
		return new List<Zone_NextNode>{ zoneNext };
	}

	/// <summary>
	/// A blank sprite where the art would be.
	/// </summary>
	static SpriteRenderer Sprite(GameObject parent, string name, Vector3 localPosition){
		// With no parent the object is a root, and localPosition is not applied.
		GameObject sprite = parent == null ? new GameObject(name) : Child(parent, name, localPosition);
		return sprite.AddComponent<SpriteRenderer>();
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition){
		GameObject child = new GameObject(name);
		// parent must not be null; Sprite handles the parentless case before calling this.
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
