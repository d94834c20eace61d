/*
 * Declares start position, start angle and mouse-down fields for rotation; its per-frame Update
 * has an empty body.
 */
using DG.Tweening;
using UnityEngine;

public class ControlRotate : MonoBehaviour
{
    private Vector3 startPos;
    private Vector3 startAngle;

    bool mouseDown;//是否按住鼠标
   
  

    private void Update()
    {

        


    }
}
