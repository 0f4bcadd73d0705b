/*
 * Readies this map node when the world switches to it. It re-arms its exit zones and places the
 * player at the start position. It then sets both lights to a fixed dark, narrow, yellow-tinted
 * state and fades them up together. While the node is active, the B light's focus follows the
 * player's screen position every frame. restoreLights replays the same light setup after resetting
 * the machine.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Node2 : NodeBase
{
    /// <summary>
    /// These zones are re-armed in startNode, because a zone sets triggered on its first player
    /// contact and ignores all later ones.
    /// </summary>
    public List<Zone_NextNode> list_zoneNext;
    /// <summary>
    /// When false, the B light keeps the focus it was last given instead of tracking the player.
    /// </summary>
    public bool lightBFollowPlayer = true;

    // Use this for initialization
    void Start()
    {
        // RunningWorld skips its own start-up in debug mode, so this node makes itself current and
        // active.
        if (RunningWorld.self.debug) {
            RunningWorld.self.curNode = this;
            activeNode = true;
        }
    }



    // Update is called once per frame
    void Update()
    {
        // This only runs once startNode or the debug branch in Start has set activeNode.
        if (activeNode && lightBFollowPlayer) {
            SCMachineScript.self.LightFocusB = SCMachineScript.self.getObjectScreenPos(RunningWorld.self.player);
        }
    }


    public override void startNode() {//맵 노드2에 들어왔을때 불켜지는거,LightBfocus 
        foreach (Zone_NextNode zone in list_zoneNext) {
            zone.triggered = false;
        }


        putPlayerOnStartPos();


        SCMachineScript SCmachine = SCMachineScript.self;
        SCmachine.LightIntensityA = 0;
        SCmachine.LightIntensityB = 0;
        SCmachine.LightSpotAngleA = 27f;
        SCmachine.LightSpotAngleB = 7f;
        // This is the starting focus, used until Update begins overriding it with the player's
        // position.
        SCmachine.LightFocusB = new Vector2(-0.7f, -1);

        SCmachine.LightColorB = ColorCon.HexToRGB("FFDE58");

        // Append followed by Join runs both tweens at the same time: A goes from 0 to 2 and B from
        // 0 to 4, each over 2 seconds.
        Sequence lightSeq = DOTween.Sequence();
        lightSeq.Append(DOTween.To(() => { return SCmachine.LightIntensityA; },
                            (float x) => { SCmachine.LightIntensityA = x; },
                            2, 2));

                lightSeq.Join(DOTween.To(() => { return SCmachine.LightIntensityB; },
                                (float x) => { SCmachine.LightIntensityB = x; },
                                4, 2));


        // This is set last, so focus tracking in Update only starts after the lights are
        // configured.
        activeNode = true;
    }

    public void restoreLights() {

        SCMachineScript machine = SCMachineScript.self;
        // Unlike startNode, this resets the machine first and then reapplies the same light
        // values.
        machine.resetValues();
        machine.LightIntensityA = 0;
        machine.LightIntensityB = 0;
        machine.LightSpotAngleA = 27f;
        machine.LightSpotAngleB = 7f;
        machine.LightFocusB = new Vector2(-0.7f, -1);
        machine.LightColorB = ColorCon.HexToRGB("FFDE58");

        Sequence lightChangeSeq = DOTween.Sequence();
        lightChangeSeq.Append(DOTween.To(() => { return machine.LightIntensityA; },
                            (float x) => { machine.LightIntensityA = x; },
                            2, 2));
        lightChangeSeq.Join(DOTween.To(() => { return machine.LightIntensityB; },
                        (float x) => { machine.LightIntensityB = x; },
                        4, 2));
    }
}
