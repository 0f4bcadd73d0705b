using UnityEngine;
using DG.Tweening;
public class NodeBase : MonoBehaviour
{
 
public Transform startpos;

    public bool activeNode;

    // Use this for initialization
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// startpos must be assigned. Only the position is copied, not the rotation.
    /// </summary>
    public void putPlayerOnStartPos() {
        RunningWorld.self.player.transform.position = startpos.position;
    }

    public virtual void startNode() { 
    }
}
