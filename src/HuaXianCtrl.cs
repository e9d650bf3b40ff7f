/*
 * Draws freehand strokes with the mouse. Each left-button press clones the "RawImage" child under
 * "Word" and styles its LineRenderer. While the button is held, a point is appended to that line
 * every frame, but only when the cursor is inside the central screen box checked below.
 */
using UnityEngine;
using Helper;

public class HuaXianCtrl : MonoBehaviour
{
    GameObject clone;
    LineRenderer line;
    /// <summary>
    /// Number of points in the current stroke. It is reset to 0 on each new press, so every clone
    /// starts its own line.
    /// </summary>
    int i = 0;
    GameObject target;
    Transform parentTran;
    void Start()
    {
        target = TransformHelper.FindChildByName(transform, "RawImage").gameObject;
        parentTran = TransformHelper.FindChildByName(transform, "Word");
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            clone = Instantiate(target, target.transform.position, Quaternion.identity);
            clone.transform.SetParent(parentTran, false);
            line = clone.GetComponent<LineRenderer>();
            line.startColor = Color.black;
            line.endColor = Color.black;
            line.startWidth = 20;
            line.endWidth = 10;
            i = 0;
        }
        if (Input.GetMouseButton(0))
        {
            Print.Log(Input.mousePosition);
            // The cursor is tested as a fraction of the screen size. For example, on a 1000×800
            // screen the point (500, 400) gives 0.5 and 0.5, which lies inside. Frames outside the
            // box add nothing.
            if (Input.mousePosition.x / Screen.width > 0.38f && Input.mousePosition.x / Screen.width < 0.61f && Input.mousePosition.y / Screen.height > 0.28f && Input.mousePosition.y / Screen.height < 0.71f)
            {
                i++;
                line.positionCount = i;
                // The z value of 15 sets how far in front of the camera the point is placed in
                // world space.
                line.SetPosition(i - 1, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 15)));
            }

        }
    }
}
