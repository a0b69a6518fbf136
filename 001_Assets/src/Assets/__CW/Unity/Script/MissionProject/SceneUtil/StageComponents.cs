/*
 * Holds the mission stage's scene references. OnUnityUpdateAfterLoadLevel looks up the cameras,
 * stage root, GUI and resource pool by name, so it must run after the scene loads. OnDestroy
 * clears them, after which the camera properties return null. BGM and SE forward to their handler
 * singletons.
 */
using UnityEngine;

public class StageComponents
{
    public static float DisplayWidth = 640f;
    public static float DisplayHeight = 960f;

    public static float DisplayWidth3D = 14f;




    public UnityBgmHandler BGM
    {
        get
        {
            return BGMHandler.Instance;
        }
    }

    public UnitySeHandler SE
    {
        get
        {
            return SeHandler.Instance;
        }
    }

    private GameObject cameraObj;
    private GameObject cameraGUIObj;

    public MissionStage3D Stage3D;
    public MissionGUI GUI2D;
    public ResourcePool ResourcePool;

    public void OnUnityUpdateAfterLoadLevel()
    {

        cameraObj = GameObject.Find("Main Camera");
        cameraGUIObj = GameObject.Find("CameraGUI");

        // Find returns null for a missing or inactive object, and GetComponent on that null
        // throws.
        Stage3D = GameObject.Find("MissionStageRoot").GetComponent<MissionStage3D>();
        GUI2D = GameObject.Find("MissionGUI").GetComponent<MissionGUI>();

        ResourcePool = GameObject.Find("ResourcePool").GetComponent<ResourcePool>();

    }

    public void OnDestroy()
    {
        cameraObj = null;
        cameraGUIObj = null;
        Stage3D = null;
        GUI2D = null;
        ResourcePool = null;
    }


    public Camera MainCamera
    {
        get
        {
            return cameraObj == null ? null : cameraObj.camera;
        }
    }

		public Camera GUICamera
		{
			get
			{
				return cameraGUIObj == null ? null : cameraGUIObj.camera;
			}
		}
}
