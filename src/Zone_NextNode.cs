using UnityEngine;
using DG.Tweening;
public class Zone_NextNode : MonoBehaviour
{
    public NodeBase nextNode;
    [HideInInspector]
    public bool triggered;


    // Use this for initialization
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }



    public void OnTriggerEnter2D(Collider2D col) {
        // A zone fires once, until its owning node re-arms it on entry.
        if (triggered) return;

        //플레이어가 들어왔는지 확인하고
        if (col.gameObject.CompareTag("Player")) {
            // This is latched before switching, so overlapping trigger calls during the fade
            // cannot queue a second switch.
            triggered = true;

            RunningWorld.self.switchNode(nextNode);
        }
    }

}
