/*
 * Keeps the scene-wide singleton that starts the first node once and later swaps nodes. switchNode
 * dims both lights over 1.5 seconds. Then it deactivates the current node, activates and starts
 * the next one, and makes that node current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class RunningWorld : MonoBehaviour
{
    public static RunningWorld self;
 
    public GameObject player;

    public NodeBase initialNode;
    public NodeBase nextNode;
    public NodeBase curNode;

    public bool debug = false;

    public PlayerController2D pc2d;

    private bool gameStarted;

    void Start()
    {
        self = this;
    }

    void Update()
    {
        // In debug mode a node makes itself current in its own Start, so the automatic start is
        // skipped.
        if (debug) return;

        // This guard makes the initial node start only once.
        if (gameStarted) return;

        initialNode.gameObject.SetActive(true);
        initialNode.startNode();
        curNode = initialNode;
        gameStarted = true;
    }

    public void switchNode(NodeBase nextNode_) {
        nextNode = nextNode_; //변환할 다음 노드정보.
        SCMachineScript machine = SCMachineScript.self;

        Sequence fadeSeq = DOTween.Sequence();

        fadeSeq.Append(DOTween.To(() => { return machine.LightIntensityA; },
                            (float x) => { machine.LightIntensityA = x; },
                            0.01f, 1.5f));
        fadeSeq.Join(DOTween.To(() => { return machine.LightIntensityB; },
                                (float x) => { machine.LightIntensityB = x; },
                                0.01f, 1.5f));

        // The callback runs after both fades finish, so the swap happens while the lights are near
        // zero; a second switchNode call before then replaces nextNode.
        fadeSeq.AppendCallback(onSwitchNode);

    }

    void onSwitchNode() {
        curNode.gameObject.SetActive(false);
        nextNode.gameObject.SetActive(true);
        nextNode.startNode();

        curNode = nextNode;
        nextNode = null;



    }

}
