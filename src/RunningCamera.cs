using UnityEngine;
/// <summary>
/// 2D게임 카메라
/// 1. BoxCollider2d의 사이즈에 따라 카메라 영역이 정해지고
/// 2. 플레이어가 영역을 벗어나지 않도록 카메라 위치를 조정해준다.
/// 3. BoxCollider2d와 함꼐 사용해야한다.
/// </summary>
public class RunningCamera : MonoBehaviour
{
    // 2D용 카메라
    public Rect cameraBound = new Rect();
    private Camera cam2D;

    // Use this for initialization
    void Start()
    {

        // An object tagged "Camera2D" must exist when Start runs, or this throws.
        cam2D = GameObject.FindGameObjectWithTag("Camera2D").GetComponent<Camera>();
        BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D>();

        // 카메라 영역 설정
        cameraBound.x = boxCollider2D.offset.x + transform.position.x - boxCollider2D.size.x * 0.5f;
        // Bottom-left corner in world space. For example, with the object at (10,0), offset (0,0)
        // and size (20,8), the bounds span x 0..20 and y -4..4.
        cameraBound.y = boxCollider2D.offset.y + transform.position.y - boxCollider2D.size.y * 0.5f;
        cameraBound.size = boxCollider2D.size;
    }

    // Update is called once per frame
    void Update()
    {
        // orthographicSize is used as the half-extent on both axes. For example, with size 3 and
        // xMin 0, a player at x=1 gives camera x=3.
        Vector3 camPosition = RunningWorld.self.player.transform.position;
        camPosition.z = -15f; //camera의 z축위치는 camPosition.z == -15f여야한다.

        // x축 이동 범위 체크
        if (camPosition.x - cam2D.orthographicSize < cameraBound.xMin)
            camPosition.x = cameraBound.xMin + cam2D.orthographicSize;
        else if (camPosition.x + cam2D.orthographicSize > cameraBound.xMax)
            camPosition.x = cameraBound.xMax - cam2D.orthographicSize;

        // y축 이동 범위 체크 
        if (camPosition.y - cam2D.orthographicSize < cameraBound.yMin)
            camPosition.y = cameraBound.yMin + cam2D.orthographicSize;
        else if (camPosition.y + cam2D.orthographicSize > cameraBound.yMax)
            camPosition.y = cameraBound.yMax - cam2D.orthographicSize;

        cam2D.transform.position = camPosition;

    }
}
