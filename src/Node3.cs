/*
 * Readies this node on entry. It sets Node1's static flag, moves the player to the start position
 * and re-arms the exit zones. It then resets the light machine and gives both lights wider spot
 * angles and one shared parsed colour, then fades them up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Node3 : NodeBase
{
    public List<Zone_NextNode> list_zoneNext;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
 
        
    }




    public override void startNode() {
        // The flag is static, so it stays set for Node1 after this node is deactivated.
        Node1.node1Use2ndStart = true;
        putPlayerOnStartPos();
        foreach (Zone_NextNode zone in list_zoneNext) {
            zone.triggered = false;
        }

        SCMachineScript machine = SCMachineScript.self;
        machine.resetValues();
        machine.LightIntensityA = 0;
        machine.LightIntensityB = 0;
        machine.LightSpotAngleA = 33f;
        machine.LightSpotAngleB = 18f;

        Color red;
        ColorUtility.TryParseHtmlString("#FF5C03FF", out red);
        machine.LightColorA = red;
        machine.LightColorB = red;
        Sequence lightSeq = DOTween.Sequence();
        lightSeq.Append(DOTween.To(() => { return machine.LightIntensityA; },
                            (float x) => { machine.LightIntensityA = x; },
                            4, 2));


            // This tween runs alongside the A tween: A rises to 4 over 2 seconds, while B rises to
            // 7 over 1 second and so peaks halfway through.
            lightSeq.Join(DOTween.To(() => { return machine.LightIntensityB; },
                                (float x) => { machine.LightIntensityB = x; },
                                7, 1));
    }
}
