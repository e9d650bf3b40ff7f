/*
 * Pulses the object's uniform scale between minScale and maxScale in FixedUpdate, flipping the
 * sign of speed at each bound. SetIsAnimate stops or resumes the pulse wherever the scale is.
 * ButtonEffect repeats the same steps once per rendered frame as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScale : MonoBehaviour
{
    /// <summary>
    /// 最小的缩放值
    /// </summary>
    public float minScale = 0.8f;
    /// <summary>
    /// 最大的缩放值
    /// </summary>
    public float maxScale = 1.3f;
    /// <summary>
    /// 缩放速度
    /// </summary>
    public float speed = 1.0f;
    /// <summary>
    /// 是否开启动画
    /// </summary>
    bool isAnimate = true;
    /// <summary>
    /// 设置是否开启动画
    /// </summary>
    /// <param name="isAnimate"></param>
    public void SetIsAnimate(bool isAnimate)
    {
        this.isAnimate = isAnimate;
    }

    private void Start()
    {
    }
    /// <summary>
    /// Loops only while isAnimate is true, so turning it off ends the coroutine for good instead of
    /// pausing it.
    /// </summary>
    IEnumerator ButtonEffect() {
        while (isAnimate)
        {
            yield return null;
            transform.localScale += Vector3.one * speed * Time.deltaTime;
            if (transform.localScale.x >= maxScale)
            {
                transform.localScale = new Vector3(maxScale, maxScale, maxScale);
                speed = -speed;
            }

            else if (transform.localScale.x <= minScale)
            {
                transform.localScale = new Vector3(minScale, minScale, minScale);
                speed = -speed;
            }
        }
    }

    /// <summary>
    /// At speed 1 and a 0.02 s fixed step, the scale moves 0.02 per step, so going from 0.8 to 1.3
    /// takes 25 steps, or 0.5 s. Only x is compared, and the bound is written back to all three
    /// axes.
    /// </summary>
    void FixedUpdate()
    {
        if (isAnimate)
        {
            transform.localScale += Vector3.one * speed * Time.fixedDeltaTime;
            if (transform.localScale.x >= maxScale)
            {
                transform.localScale = new Vector3(maxScale, maxScale, maxScale);
                speed = -speed;
            }

            else if (transform.localScale.x <= minScale)
            {
                transform.localScale = new Vector3(minScale, minScale, minScale);
                speed = -speed;
            }
        }
    }
}
