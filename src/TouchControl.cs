/*
 * Turns touch input into rotation and pinch scaling of the cube object while isHandleTouch is
 * true. A single finger that is not over UI rotates the cube about world axes by its movement in
 * that frame. Two fingers scale the cube uniformly by the change in distance between them, clamped
 * to 0.3–3.
 */
using UnityEngine;

/// <summary>
/// 旋转物体
/// </summary>
public class TouchControl : MonoBehaviour {

    public GameObject cube;

    //是否处理触摸
    public bool isHandleTouch;

    #region rotate

    //辅助计算每次重置旋转角度
    private float rotateLength;



    #endregion

    #region scale

    float lastDis;
    //缩放比例设定
    float speed = 6;

    //握力系数，握力越大，滑动越快
    float scaleDump = 0.1f;
    #endregion


    public void ResetInfo()
    {
        rotateLength = 0;
    }

	// Use this for initialization
	void Start () {

        isHandleTouch = true;



    }


    bool PosIsValid(Vector3 pos)
    {
        return true;
    }
    bool PosIsValid2(Vector3 pos)
    {
        float height = Screen.height;

        // Screen y grows upward from the bottom, so this accepts points in the lower 60 percent of
        // the screen.
        if (height * 0.6 > pos.y)
        {
            return true;
        }
        return false;
    }
    // Update is called once per frame
    void Update () {

        if (!isHandleTouch)
        {
            return;
        }

        //缩放逻辑    触屏
        if (Input.touchCount == 1)
        {

            if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                var t= Input.GetTouch(0);
                if (PosIsValid(new Vector3(t.position.x, t.position.y, 0)))
                {
                    RotateEvent();
                }

                
            }


        }

        if (Input.touchCount == 2)
        {

            // Only the first finger is tested against UI elements.
            if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                Touch touch1 = Input.GetTouch(0);
                Touch touch2 = Input.GetTouch(1);
                if (touch2.phase == TouchPhase.Began)
                {
                    // The baseline distance is taken when the second finger lands, and later moves
                    // both compare against it and update it.
                    lastDis = Vector2.Distance(touch1.position, touch2.position);
                }
                else if (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved)
                {
                    float dis = Vector2.Distance(touch1.position, touch2.position);
                    // Changes of 0.1 pixel or less are ignored. Example: spreading the fingers 100
                    // pixels further apart adds 0.3 to the scale.
                    if (Mathf.Abs(dis - lastDis) > scaleDump)
                    {
                        float tempDis = dis - lastDis;
                        ScaleEvent(tempDis*0.003f);
                        lastDis = dis;
                    }
                }
            }



        }

    }
    void ScaleEvent(float dis)
    {
        var temp= cube.transform.localScale.x;
        temp += dis;
        temp = Mathf.Clamp(temp,0.3f,3);
        cube.transform.localScale = new Vector3(temp,temp,temp);
    }

    void RotateEvent()
    {
        Touch t1 = Input.GetTouch(0);
        Vector2 t1_pos = t1.deltaPosition;
        float dis = 0.6f;    //每次点击偏移
        // -Vector3.down is world up, so a horizontal drag of 10 pixels turns the cube 6 degrees
        // around the vertical axis. A vertical drag turns it around world right.
        cube.transform.Rotate(-Vector3.down * t1_pos.x * dis, Space.World); //左右旋转
        cube.transform.Rotate(Vector3.right * t1_pos.y * dis, Space.World);  //上下旋转
    }
}
