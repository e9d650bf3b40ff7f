/*
 * Logs when the mouse pointer enters and leaves this object's collider.
 */
using UnityEngine;

public class MouseEventCtrl : MonoBehaviour
{

    private void OnMouseEnter()
    {
        Print.Log("OnMouseEnter");
    }

    private void OnMouseExit()
    {
        Print.Log("OnMouseExit");
    }

}
