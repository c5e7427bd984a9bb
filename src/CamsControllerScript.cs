using UnityEngine;

/// <summary>
/// Switches between the scene cameras
/// </summary>
public class CamsControllerScript : MonoBehaviour
{
    public static CamsControllerScript Instance;

    //one camera object per CameraName, in its order
    public GameObject[] Cams;

    void Awake()
    {
        Instance = this;
    }

    //activate one camera and deactivate the others
    public void EnableCam(CameraName camName)
    {
        for (int i = 0; i < Cams.Length; i++)
            Cams[i].SetActive(i == (int)camName);
    }

    //show the fallen fighter
    public void OnKnockdown(bool isPlayer)
    {
        EnableCam(isPlayer ? CameraName.PlayerCam : CameraName.EnemyCam);
    }

    //show the winner
    public void OnVictory(bool isPlayer)
    {
        EnableCam(isPlayer ? CameraName.PlayerCam : CameraName.EnemyCam);
    }
}
