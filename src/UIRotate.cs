/*
 * Spins the object around its z axis at 90 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour
{
    /// <summary>
    /// 速度
    /// </summary>
    float speed = 90;
    private void Update()
    {
        transform.Rotate(Vector3.forward, Time.deltaTime * speed);
    }
}
