using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// Script of the main camera (tag MainCamera): answers ChangeCamera from the HUD and StopCamera from
/// the vehicle and the swap.
/// </summary>
public class CameraManager : MonoBehaviour
{
    //Camera in front of the vehicle.
    public Camera frontCamera;

    //Switch the view between the main camera and the front camera.
    void ChangeCamera()
    {
        frontCamera.enabled = !frontCamera.enabled;
        GetComponent<Camera>().enabled = !frontCamera.enabled;
    }

    //Stop following the vehicle.
    void StopCamera()
    {
        GetComponent<FollowTarget>().enabled = false;
    }
}
