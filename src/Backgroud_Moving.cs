/*
 * Each frame, sets this object's x and y to the camera's, scaled by X_Speed and Y_Speed, keeping
 * its own z.
 */
using UnityEngine;

public class Backgroud_Moving : MonoBehaviour
{
    public Camera MainCam;
    public float X_Speed;
    public float Y_Speed;
    void Update()
    {
        transform.position = new Vector3(MainCam.transform.position.x * X_Speed, MainCam.transform.position.y * Y_Speed, transform.position.z);
    }
}
