/*
 * Picks the camera for the current scene. The boot, logo and title scenes have none, MissionMain
 * uses the stage's GUI camera when MissionGlobal is enabled, and every other scene uses
 * Camera.main.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraUtility
{
    static Dictionary<string, int> layer_input = null;

    public static Camera GetMainCamera()
    {
        Camera camera = null;
        switch (Application.loadedLevelName)
        {
            case "Bootstrap":
            case "Logo":
            case "Title":
                camera = null;
                break;

            case "MissionMain":
                if (MissionGlobal.IsEnable)
                    camera = MissionGlobal.Stage.GUICamera;
                break;

            default:
                camera = Camera.main;
                break;
        }

        return camera;
    }

    public static Vector3 GetMainCameraPosXY(float z)
    {
        var camera = GetMainCamera();
        // With no camera the X and Y fall back to the origin, so the result is (0, 0, z).
        var pos = (camera == null) ? Vector3.zero : camera.transform.position;

        return new Vector3(pos.x, pos.y, z);
    }
}
