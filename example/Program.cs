// The start: builds the scene, then runs the frames and the player's typed actions, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Commands step time in whole frames of this length: "wait 1" runs 30 frames, and a wait under
	/// half a frame runs none.
	/// </summary>
	const float frame = 1f / 30f;

	public static void Main(){
		SCMachineScript machine = SceneBuilder.Build();
		string line;
		while((line = Console.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0){
				continue;
			}
			try{
				// A command's error replaces the status line. A thrown exception is printed, and
				// the next line is still read.
				string error = Run(words);
				Console.WriteLine(error ?? Status(machine));
			}catch(Exception e){
				Console.WriteLine("failed: " + line + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// Runs one command, and gives what is wrong with it, or null.
	/// </summary>
	static string Run(string[] words){
		if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)){
			for(int i = (int)Math.Round(seconds / frame); i > 0; i--){
				Engine.Frame(frame);
			}
			return null;
		}
		// Looked up on every command because the player exists only once the running world is
		// loaded; before that it is null.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(words[0] == "goto" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)){
			if(player == null){
				return "no player yet: the running world is not there";
			}
			// Only x and y move; the player's z is kept.
			player.transform.position = new Vector3(x, y, player.transform.position.z);
			return null;
		}
		if(words[0] == "enter" && (words.Length == 2 || words.Length == 3)){
			GameObject target = GameObject.Find(words[1]);
			// WHO is optional and defaults to the player; either way it needs a Collider2D.
			GameObject who = words.Length == 3 ? GameObject.Find(words[2]) : player;
			Collider2D col = who == null ? null : who.GetComponent<Collider2D>();
			if(target == null || col == null){
				return "no active " + (target == null ? words[1] : words.Length == 3 ? words[2] + " with a collider" : "player");
			}
			// The trigger handlers are called directly in place of a physics contact. A target
			// with neither component accepts the command and does nothing.
			target.GetComponent<Zone_NextNode>()?.OnTriggerEnter2D(col);
			target.GetComponent<Event_N2_Bridge>()?.OnTriggerEnter2D(col);
			return null;
		}
		return "can't read: " + string.Join(" ", words) + " (wait S, goto X Y, enter NAME [WHO])";
	}

	static string Status(SCMachineScript machine){
		Transform world2D = machine.world2D.transform;
		string children = string.Join(", ", Enumerable.Range(0, world2D.childCount).Select(i => world2D.GetChild(i).name));
		GameObject worldObject = GameObject.Find("GameWorld_Running");
		RunningWorld world = worldObject == null ? null : worldObject.GetComponent<RunningWorld>();
		GameObject camera = GameObject.FindGameObjectWithTag("Camera2D");
		// lights[0] and lights[1] are A and B in the order SceneBuilder adds them. node prints
		// empty until the running world exists.
		string status = FormattableString.Invariant($"t={Time.time:F2} world2D=[{children}] node={(world == null ? null : world.curNode)} A{Light(machine.lights[0])} B{Light(machine.lights[1])}");
		status += FormattableString.Invariant($" camera={camera.transform.position} size={camera.GetComponent<Camera>().orthographicSize:F2}");
		if(world != null){
			status += FormattableString.Invariant($" player={world.player.transform.position} pc2d={(world.pc2d.enabled ? "on" : "off")} control={world.pc2d.playerInControl}");
		}
		return status;
	}

	static string Light(Light light){
		return FormattableString.Invariant($"(i={light.intensity:F2} c={light.color} angle={light.spotAngle:F0} pos={light.transform.localPosition} focus={light.transform.forward})");
	}
}
