/*
 * Acts as a follow camera. Update zooms the field of view with the scroll wheel. LateUpdate eases
 * the camera toward a point above and behind the target and keeps it looking at the target.
 */
using UnityEngine;

public class TarGetPlayer : MonoBehaviour
{
    //摄像机所看的目标
    public Transform target;
    //摄像机向上移动的距离
    public float distanceUp = 10f;
    //摄像机向后移动的距离
    public float distanceAway = 10f;
    //摄像机的平滑度
    public float smooth = 2f;
    //摄像机镜头深度
    public float camDepthSmooth = 20f;

    // Update is called once per frame
    void Update()
    {
        // Scrolling down narrows the view only while it is at least 3 degrees, and scrolling up
        // widens it only while it is at most 80. One notch at 60 frames per second changes it by
        // about 0.33 degrees.
        if(Input.mouseScrollDelta.y < 0 && Camera.main.fieldOfView >= 3 || Input.mouseScrollDelta.y > 0 && Camera.main.fieldOfView <= 80)
        {
            Camera.main.fieldOfView += Input.mouseScrollDelta.y * camDepthSmooth * Time.deltaTime;
        }
    }

    //摄像机的旋转角度
    private void LateUpdate()
    {
        //摄像机目标旋转
        Vector3 targetPosition = target.position + Vector3.up * distanceUp - target.forward * distanceAway;
        //给摄像机平滑度
        this.transform.position = Vector3.Lerp(this.transform.position, targetPosition, Time.deltaTime * smooth);
        //给摄像机目标值
        transform.LookAt(target.position);
    }
}
