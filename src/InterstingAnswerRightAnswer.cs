/*
 * Tags a quiz option button with the letter it stands for.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InterstingAnswerRightAnswer : MonoBehaviour
{
    public InterstingAnswerEnum InterstingAnswerEnum;
}
