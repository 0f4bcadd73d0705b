using UnityEngine;
using DG.Tweening;

public class RunningGame : GameScript
{
    GameObject world;

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void startGame() {
        base.startGame();

        SCMachineScript machine = SCMachineScript.self;
        machine.resetValues();

        world = addNode("nodes/GameWorld_Running");
        if (world == null)
        {
            return;
        }


    }
}
