// Stand-in for the Platformer Controller 2D asset: the two components that src/ uses, with the
// members it sets. No walking or physics runs here; the host moves the player.
using UnityEngine;

public class PlayerController2D : MonoBehaviour {
	public bool playerInControl = true;
}

public class PlatformerMotor2D : MonoBehaviour {
	public Vector2 velocity;
}
