/*
 * Caches shared scene objects in static fields during Awake so other scripts can reach them
 * without searching. The UI controller, level manager, prefab holder and sound manager are found
 * by object name, and the three camera scripts are taken from Camera.main. The player script is
 * looked up 0.01 seconds later through Invoke.
 */
using UnityEngine;

public class InGameScriptRefrences : MonoBehaviour {

    public static GameUIController gameUIController;
    public static LevelManager levelManager;
    public static SoundFxManager soundFxManager;
    public static GamePrefabs gamePrefabs;
    public static PlayerScript playerScript;
    public static CameraFollowScript cameraFollowScript;
    public static ZoomCameraScript zoomCameraScript;
    public static SmoothFollowScript smoothFollowScript;


    void Awake(){
        gameUIController = (GameObject.Find("GUI Stuffs").GetComponent("GameUIController") as GameUIController);
        levelManager = ((GameObject.Find("Level Manager")).GetComponent("LevelManager") as LevelManager);
        gamePrefabs = (GameObject.Find("Game Prefabs").GetComponent("GamePrefabs") as GamePrefabs);
        soundFxManager = GameObject.Find("Sound Fx Manager").GetComponent("SoundFxManager") as SoundFxManager;

        // Until this delayed lookup runs, playerScript keeps its previous value, which is null on
        // first load, so code reading it in its own Awake or Start can get null.
        Invoke("SetPlayerScript", 0.01f);
        cameraFollowScript = (Camera.main.GetComponent("CameraFollowScript") as CameraFollowScript);
        zoomCameraScript = (Camera.main.GetComponent("ZoomCameraScript") as ZoomCameraScript);
        smoothFollowScript = (Camera.main.GetComponent("SmoothFollowScript") as SmoothFollowScript);
    }

    private void SetPlayerScript(){
        playerScript = (GameObject.Find("Player").GetComponent("PlayerScript") as PlayerScript);
    }

}
