using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the scripts' self fields are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene, steps frames of 0.1 s, and acts as the start's commands do.
/// Times are checked half a frame away from when a sequence step falls due.
/// </summary>
public class GameTests {
	/// <summary>
	/// Light B's colour in Node2, as Color.ToString prints it.
	/// </summary>
	const string yellow = "RGBA(1.000, 0.871, 0.345, 1.000)";

	/// <summary>
	/// Stops at the first frame at or past the end, so Run(0.05f) is one frame, Run(0.15f) is two,
	/// and Run(8.15f) is 82.
	/// </summary>
	static void Run(float seconds){
		float end = Time.time + seconds;
		while(Time.time < end){
			Engine.Frame(0.1f);
		}
	}

	static void RunUntil(Func<bool> done){
		// At most 200 frames (20 s), so a condition that never holds fails the test instead of
		// hanging it.
		for(int i = 0; i < 200 && !done(); i++){
			Engine.Frame(0.1f);
		}
		Assert.True(done());
	}

	static T Find<T>(string name){
		return GameObject.Find(name).GetComponent<T>();
	}

	static RunningWorld World(){
		GameObject world = GameObject.Find("GameWorld_Running");
		return world == null ? null : world.GetComponent<RunningWorld>();
	}

	static string Children(SCMachineScript machine){
		Transform world2D = machine.world2D.transform;
		return string.Join(",", Enumerable.Range(0, world2D.childCount).Select(i => world2D.GetChild(i).name));
	}

	/// <summary>
	/// Runs the start-up chain up to the frame in which Node1 starts.
	/// </summary>
	static RunningWorld StartRunningGame(){
		SceneBuilder.Build();
		// The logos take about ten seconds before the running world appears, well inside the
		// 200-frame limit.
		RunUntil(() => World() != null && World().curNode != null);
		return World();
	}

	/// <summary>
	/// Runs the start-up chain and Node1's intro, until the player is in control.
	/// </summary>
	static RunningWorld StartAfterIntro(){
		RunningWorld world = StartRunningGame();
		// Control comes between 7.85 s and 8.05 s into the intro, so 8.15 s is past it.
		Run(8.15f);
		return world;
	}

	/// <summary>
	/// The player enters the exit zone, and the fade and the switch run.
	/// </summary>
	static void Enter(RunningWorld world, string zone){
		Find<Zone_NextNode>(zone).OnTriggerEnter2D(world.player.GetComponent<Collider2D>());
		// The switch lands between 1.35 s and 1.55 s after entry, so 1.65 s is past it.
		Run(1.65f);
	}

	static SCMachineScript DebugMachine(){
		SCMachineScript machine = SceneBuilder.Build();
		// Set before the first frame, so the start-up sees it and runs no logo.
		machine.debug = true;
		Run(0.05f);
		return machine;
	}

	static void AssertFollowsPlayer(SCMachineScript machine, GameObject player, Vector3 place){
		player.transform.position = place;
		// One frame lets light B catch up with the new place; the comparison is to two decimals.
		Run(0.05f);
		Assert.Equal(machine.getObjectScreenPos(player).ToString(), machine.LightFocusB.ToString());
	}

	[Fact]
	public void StartUpChainRunsBothLogosThenTheRunningGame(){
		SCMachineScript machine = SceneBuilder.Build();
		Run(0.15f);
		Assert.Equal("Node_LogoGB", Children(machine));
		Run(3.85f);
		Assert.Equal("Node_Logo", Children(machine));
		Run(6.2f);
		Assert.Equal("GameWorld_Running", Children(machine));
		RunningWorld world = World();
		Assert.Same(world.initialNode, world.curNode);
		Assert.True(world.curNode.gameObject.activeSelf);
	}

	[Fact]
	public void LogoGBRaisesBothLightsToFourThenDimsThemToATenth(){
		SCMachineScript machine = SceneBuilder.Build();
		float start = Time.time;
		float[] atEnd = null;
		machine.logoGBScript.endGameCallBack += () => atEnd = new[]{ Time.time, machine.LightIntensityA, machine.LightIntensityB };
		Run(1.15f);
		Assert.Equal(4f, machine.LightIntensityA, 0.03f);
		Assert.Equal(4f, machine.LightIntensityB, 0.03f);
		RunUntil(() => atEnd != null);
		Assert.InRange(atEnd[0] - start, 3.55f, 3.75f);
		Assert.Equal(0.1f, atEnd[1], 0.001f);
		Assert.Equal(0.1f, atEnd[2], 0.001f);
	}

	[Fact]
	public void ShadowBoxLogoLightsMeetInTheMiddleAndLeaveCrossed(){
		SCMachineScript machine = SceneBuilder.Build();
		Vector2[] atEnd = null;
		machine.logoScript.endGameCallBack += () => atEnd = new[]{ machine.LightPositionA, machine.LightPositionB };
		RunUntil(() => Children(machine) == "Node_Logo");
		Assert.Equal("(0.00, 0.50)", machine.LightPositionA.ToString());
		Assert.Equal("(0.00, -0.50)", machine.LightPositionB.ToString());
		Run(0.95f);
		Assert.Equal("(0.00, 0.25)", machine.LightPositionA.ToString());
		Run(1.1f);
		Assert.Equal("(0.00, 0.00)", machine.LightPositionA.ToString());
		Assert.Equal("(0.00, 0.00)", machine.LightPositionB.ToString());
		RunUntil(() => atEnd != null);
		Assert.Equal("(0.00, -0.50)", atEnd[0].ToString());
		Assert.Equal("(0.00, 0.50)", atEnd[1].ToString());
	}

	[Fact]
	public void Node1IntroFadesInTheTitleZoomsInAndThenGivesControl(){
		RunningWorld world = StartRunningGame();
		SCMachineScript machine = SCMachineScript.self;
		Node1 node1 = (Node1)world.curNode;
		Assert.Equal(node1.startpos.position.ToString(), world.player.transform.position.ToString());
		Assert.Equal("RGBA(0.827, 1.000, 0.992, 1.000)", machine.LightColorA.ToString());
		Assert.Equal("RGBA(0.996, 1.000, 0.776, 1.000)", machine.LightColorB.ToString());
		Assert.Equal(0f, node1.title.color.a);
		Assert.Equal(4.6f, machine.cam2d.orthographicSize);
		Assert.False(world.pc2d.enabled);
		Run(7.85f);
		Assert.Equal(1f, node1.title.color.a);
		Assert.False(world.pc2d.enabled);
		Run(0.2f);
		Assert.Equal(2.5f, machine.cam2d.orthographicSize);
		Assert.True(world.pc2d.enabled);
	}

	[Fact]
	public void ExitZoneFadesTheLightsThenSwitchesToTheNextArea(){
		RunningWorld world = StartAfterIntro();
		SCMachineScript machine = SCMachineScript.self;
		NodeBase node1 = world.curNode;
		Zone_NextNode zone = Find<Zone_NextNode>("Zone1to2");
		// A collider other than the player's must not trigger the zone.
		zone.OnTriggerEnter2D(Find<Collider2D>("CameraArea"));
		Assert.False(zone.triggered);
		Collider2D player = world.player.GetComponent<Collider2D>();
		zone.OnTriggerEnter2D(player);
		// A second entry while the switch runs must not start another one. The check after two
		// more seconds shows the world stays in the next area.
		zone.OnTriggerEnter2D(player);
		Run(1.35f);
		Assert.Same(node1, world.curNode);
		// At this point the lights are dimmed part way, but not yet off.
		Assert.InRange(machine.LightIntensityA, 0.01f, 0.5f);
		Assert.InRange(machine.LightIntensityB, 0.01f, 0.5f);
		Run(0.2f);
		Assert.False(node1.gameObject.activeSelf);
		Assert.Same(zone.nextNode, world.curNode);
		Assert.True(world.curNode.gameObject.activeSelf);
		Assert.Equal(world.curNode.startpos.position.ToString(), world.player.transform.position.ToString());
		Assert.Equal(27f, machine.LightSpotAngleA);
		Run(2f);
		Assert.Same(zone.nextNode, world.curNode);
	}

	[Fact]
	public void Node2LightBIsYellowAndFollowsThePlayer(){
		RunningWorld world = StartAfterIntro();
		SCMachineScript machine = SCMachineScript.self;
		Enter(world, "Zone1to2");
		Assert.Equal(yellow, machine.LightColorB.ToString());
		AssertFollowsPlayer(machine, world.player, new Vector3(1f, -5f, 0f));
		AssertFollowsPlayer(machine, world.player, new Vector3(59f, 5f, 0f));
	}

	[Fact]
	public void BridgeEventShowsTheEyesThenRestoresNode2(){
		RunningWorld world = StartAfterIntro();
		SCMachineScript machine = SCMachineScript.self;
		Enter(world, "Zone1to2");
		Run(2.1f);
		Event_N2_Bridge bridge = Find<Event_N2_Bridge>("Bridge");
		PlatformerMotor2D motor = world.player.GetComponent<PlatformerMotor2D>();
		// Nonzero, so that the check below proves the bridge event stops the player.
		motor.velocity = new Vector2(3f, 1f);
		bridge.OnTriggerEnter2D(world.player.GetComponent<Collider2D>());
		Assert.Equal(new[]{ 8, 8 }, new[]{ bridge.b1.layer, bridge.b2.layer });
		Assert.Equal(new[]{ "fall" }, bridge.ani_bridge.triggers);
		Assert.Equal("(0.00, 0.00)", motor.velocity.ToString());

		Run(1.85f);
		Assert.Equal(Color.red.ToString(), machine.LightColorA.ToString());
		Assert.Equal(Color.red.ToString(), machine.LightColorB.ToString());
		Assert.Equal(new[]{ 4f, 4f }, new[]{ machine.LightSpotAngleA, machine.LightSpotAngleB });
		Assert.Equal("(-0.30, -0.10)", machine.LightFocusA.ToString());
		Assert.False(bridge.n2_env.enabled);
		Assert.False(world.pc2d.playerInControl);
		// Moving the player must not move light B now: it stays at (0.30, -0.10), mirrored from A.
		world.player.transform.position = new Vector3(1f, -5f, 0f);
		Run(0.05f);
		Assert.Equal("(0.30, -0.10)", machine.LightFocusB.ToString());

		Run(3.6f);
		Assert.True(bridge.n2_env.enabled);
		Assert.True(world.pc2d.playerInControl);
		// After the event, light B's angle, colour and following are back as Node2 set them.
		Assert.Equal(new[]{ 27f, 7f }, new[]{ machine.LightSpotAngleA, machine.LightSpotAngleB });
		Assert.Equal(yellow, machine.LightColorB.ToString());
		AssertFollowsPlayer(machine, world.player, new Vector3(59f, 5f, 0f));
	}

	[Fact]
	public void Node3LightsBothOrangeAndSendsNode1ToItsSecondStart(){
		RunningWorld world = StartAfterIntro();
		SCMachineScript machine = SCMachineScript.self;
		try{
			Enter(world, "Zone1to2");
			Enter(world, "Zone2to3");
			Assert.IsType<Node3>(world.curNode);
			Assert.Equal("RGBA(1.000, 0.361, 0.012, 1.000)", machine.LightColorA.ToString());
			Assert.Equal("RGBA(1.000, 0.361, 0.012, 1.000)", machine.LightColorB.ToString());
			Enter(world, "Zone3to1");
			Node1 node1 = Assert.IsType<Node1>(world.curNode);
			Assert.Equal(node1.secondStartPoint.position.ToString(), world.player.transform.position.ToString());
		}finally{
			// The flag is static and outlives Build, so it is reset here or later tests would
			// start Node1 at its second start point.
			Node1.node1Use2ndStart = false;
		}
	}

	[Fact]
	public void CameraFollowsThePlayerAndStopsAtTheAreaBounds(){
		RunningWorld world = StartRunningGame();
		Transform camera = SCMachineScript.self.cam2d.transform;
		world.player.transform.position = new Vector3(30f, 1f, 0f);
		Run(0.05f);
		Assert.Equal("(30.00, 1.00, -15.00)", camera.position.ToString());
		// The area spans x 0..60 and y -6..6, and the orthographic size is 4.6.
		world.player.transform.position = new Vector3(-100f, -100f, 0f);
		Run(0.05f);
		// x stops at 0 + 4.6 and y at -6 + 4.6 = -1.4. The half width here equals the size, as it
		// does for the height.
		Assert.Equal("(4.60, -1.40, -15.00)", camera.position.ToString());
		world.player.transform.position = new Vector3(100f, 100f, 0f);
		Run(0.05f);
		// Likewise, x stops at 60 - 4.6 = 55.4 and y at 6 - 4.6 = 1.4.
		Assert.Equal("(55.40, 1.40, -15.00)", camera.position.ToString());
	}

	[Fact]
	public void CastManagerRendersCamera2DIntoThePlanesTexture(){
		SceneBuilder.Build();
		Run(0.05f);
		RenderTexture texture = Find<Camera>("Camera2D").targetTexture;
		Assert.Equal(new[]{ 256, 256, 24 }, new[]{ texture.width, texture.height, texture.depth });
		Assert.Equal(FilterMode.Point, texture.filterMode);
		Assert.Same(texture, Find<MeshRenderer>("Plane").material.GetTexture("_MainTex"));
	}

	[Fact]
	public void Camera2DFilterBlitsThroughOneHiddenMaterialOfItsShader(){
		SceneBuilder.Build();
		Run(0.05f);
		Material first = Graphics.lastMaterial;
		Run(0.05f);
		// The material is made once and reused, not made again each frame.
		Assert.Same(first, Graphics.lastMaterial);
		Assert.Same(Find<Camera2DFilter>("Camera2D").shader, first.shader);
		Assert.Equal(HideFlags.HideAndDontSave, first.hideFlags);
	}

	[Fact]
	public void LightPositionFocusAndScreenPositionAreClampedAndMapped(){
		SCMachineScript machine = DebugMachine();
		machine.LightPositionA = new Vector2(2f, -3f);
		// Both parts are clamped to -1..1. In the values below, the local z is half the clamped x
		// (1 gives 0.5, -0.5 gives -0.25), and the local x stays at each light's side.
		Assert.Equal("(1.00, -1.00)", machine.LightPositionA.ToString());
		Assert.Equal("(-1.00, 0.40, 0.50)", machine.lights[0].transform.localPosition.ToString());
		machine.LightPositionB = new Vector2(-0.5f, 1f);
		Assert.Equal("(1.00, 1.00, -0.25)", machine.lights[1].transform.localPosition.ToString());

		machine.LightFocusA = new Vector2(-0.3f, -0.1f);
		// The aim point is (0, 0.3 × focus y, 0.3 × focus x): (-0.3, -0.1) gives (0, -0.03,
		// -0.09).
		Vector3 aimA = new Vector3(0f, -0.03f, -0.09f) - machine.lights[0].transform.position;
		Assert.Equal(aimA.normalized.ToString(), machine.lights[0].transform.forward.ToString());
		machine.LightFocusB = new Vector2(5f, -0.5f);
		Assert.Equal("(1.00, -0.50)", machine.LightFocusB.ToString());
		// The clamped focus (1, -0.5) gives (0, -0.15, 0.3) by the same rule.
		Vector3 aimB = new Vector3(0f, -0.15f, 0.3f) - machine.lights[1].transform.position;
		Assert.Equal(aimB.normalized.ToString(), machine.lights[1].transform.forward.ToString());

		// The camera is at (0, 0, -15): an object 2 above it with size 4 is halfway to the top edge.
		GameObject thing = new GameObject("Thing");
		thing.transform.position = new Vector3(1f, 2f, 0f);
		machine.cam2d.orthographicSize = 4f;
		// x is 1 / 4 = 0.25, the offset from the camera divided by the size, as for y.
		Assert.Equal("(0.25, 0.50)", machine.getObjectScreenPos(thing).ToString());
	}

	[Fact]
	public void FlickerLeavesAnUnlitLightAtZero(){
		SCMachineScript machine = DebugMachine();
		machine.LightIntensityA = 0f;
		machine.LightIntensityB = 1f;
		Run(1.05f);
		// Flicker scales the intensity, so zero stays zero, while B moves off 1 by about a tenth
		// at most.
		Assert.Equal(0f, machine.LightIntensityA);
		Assert.InRange(machine.LightIntensityB, 0.89f, 1.11f);
		Assert.NotEqual(1f, machine.LightIntensityB);
	}

	[Fact]
	public void DebugStartRunsNoLogoAndLetsNode2ClaimTheCurrentNode(){
		SCMachineScript machine = DebugMachine();
		Run(1.05f);
		// In debug no logo is loaded and the lights stay at zero.
		Assert.Equal("", Children(machine));
		Assert.Equal(0f, machine.LightIntensityA);
		machine.defaultGameScript.startGame();
		RunningWorld world = World();
		world.debug = true;
		NodeBase node2 = ((Node1)world.initialNode).list_zoneNext[0].nextNode;
		// An area switched on by hand in a debug world becomes the current node, and the initial
		// node is switched off.
		node2.gameObject.SetActive(true);
		Run(0.05f);
		Assert.Same(node2, world.curNode);
		Assert.False(world.initialNode.gameObject.activeSelf);
		AssertFollowsPlayer(machine, world.player, new Vector3(1f, -5f, 0f));
	}
}
