//cameras of the scene, in the order of CamsControllerScript.Cams
public enum CameraName { ThirdPersonCam, PlayerCam, EnemyCam }
