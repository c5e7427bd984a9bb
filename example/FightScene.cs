/*
 * Creates each root object inactive through the root helper, which also records it, so components
 * can be added and their fields filled before any Awake runs. Corner and Fighter build the ring
 * corners and the two fighters; Child puts a named object under a parent. A private sound-name
 * field is set by reflection on each sound child. Activating the recorded roots at the end wakes
 * every object in creation order, with the FightController first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the fight scene in code with the game's classes, as the scene file would:
/// every object inactive first, then set going, so every Awake sees its object whole
/// </summary>
public static class FightScene
{
    public static void Build()
    {
        var roots = new List<GameObject>();
        // Made inactive, a new object's AddComponent does not wake the component yet; recording it
        // in roots is what gets it activated at the end.
        Func<string, GameObject> root = name =>
        {
            var go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        };

        var fight = root("FightController");
        // Corners[0] is the player's corner and Corners[1] the enemy's, the order the round end
        // uses; the ids 1 and 2 only label them.
        fight.AddComponent<FightControllerScript>().Corners = new[]
        {
            Corner(fight, "Corner1", 1, new Vector3(-3, 0, -3)),
            Corner(fight, "Corner2", 2, new Vector3(3, 0, 3))
        };

        // The player stands at z -2 facing forward, and the enemy at z 2 is turned 180 degrees, so
        // the two face each other.
        Fighter<PlayerController>(root("Player"), new Vector3(0, 0, -2), 0);
        Fighter<EnemyController>(root("Enemy"), new Vector3(0, 0, 2), 180);

        var ui = root("UI").AddComponent<UIControllerScript>();
        var joystick = Child(ui.gameObject, "Joystick");
        // Program reads this as the joystick's rest position, and drag offsets are added to it.
        joystick.transform.position = new Vector3(150, 150, 0);
        ui.MovementJoystick = joystick.AddComponent<Joystick>();
        ui.Environment = Child(ui.gameObject, "Environment");
        // Hidden until the fight controller's side calls EnableEnvironment.
        ui.Environment.SetActive(false);
        // Stands for a prefab asset: not part of the running scene.
        ui.SplashPrefab = new GameObject("SplashPrefab");
        ui.SplashPrefab.SetActive(false);

        var cams = root("Cams").AddComponent<CamsControllerScript>();
        // One child per CameraName, in the enum's order, so EnableCam can use the enum value as an
        // index. All start inactive, so the status shows no camera until one is enabled.
        cams.Cams = Enum.GetNames(typeof(CameraName)).Select(name => Child(cams.gameObject, name)).ToArray();
        foreach (var cam in cams.Cams)
            cam.SetActive(false);

        var sound = root("SoundManager");
        sound.AddComponent<SoundManager>();
        // Looked up by name among private instance fields; if no such field exists, GetField gives
        // null and the SetValue below throws.
        var soundNameField = typeof(SoundBaseScript).GetField("SoundName", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (SoundManager.SoundName soundName in Enum.GetValues(typeof(SoundManager.SoundName)))
        {
            var source = Child(sound, soundName.ToString());
            // Unity's loader sets serialized fields the same way.
            soundNameField.SetValue(source.AddComponent<SoundBaseScript>(), soundName);
            source.GetComponent<AudioSource>().playOnAwake = false;
        }
        // The music's AudioSource keeps playOnAwake.
        Child(sound, "Music").AddComponent<MusicBaseScript>();

        root("Infinario").AddComponent<InfinarioManagerScript>();

        var uiManager = root("UIManager").AddComponent<UIManager>();
        var logo = Child(uiManager.gameObject, "Logo");
        logo.AddComponent<Animator>();
        uiManager.LogoPanel = logo.AddComponent<LogoPanelScript>();
        uiManager.LogoPanel.ContinueButton = Child(logo, "Continue");
        uiManager.LogoPanel.ContinueButton.SetActive(false);
        // The logo and main panel start hidden; UIManager.Start shows one of them according to
        // PlayerData.LogoShown.
        logo.SetActive(false);
        uiManager.MainPanel = Child(uiManager.gameObject, "MainPanel");
        uiManager.MainPanel.SetActive(false);

        var flashlight = root("Flashlight");
        Child(flashlight, "Light");
        flashlight.AddComponent<FlashlightScript>();

        // Each root wakes its own components first and then its children. This puts
        // FightController's Instance in place before the fighters' behaviours wake.
        foreach (var go in roots)
            go.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // With worldPositionStays false, the child's own zero position is added to the parent's,
        // so it starts at the parent's position; Corner sets a new position afterwards.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static PlaceholderScript Corner(GameObject parent, string name, int id, Vector3 position)
    {
        var corner = Child(parent, name);
        corner.tag = "Placeholder";
        corner.transform.position = position;
        // The collider lets a host message that names this corner pass a Collider argument.
        corner.AddComponent<Collider>();
        var placeholder = corner.AddComponent<PlaceholderScript>();
        placeholder.PlaceholderId = id;
        return placeholder;
    }

    /// <summary>
    /// T is the fighter's player or enemy behaviour. FighterController is added before it, and both
    /// are added after the Animator and AnimatorControllerScript.
    /// </summary>
    static void Fighter<T>(GameObject go, Vector3 position, float turn) where T : BaseFighterBehaviour
    {
        go.transform.position = position;
        go.transform.eulerAngles = new Vector3(0, turn, 0);
        go.AddComponent<Animator>();
        go.AddComponent<AnimatorControllerScript>();
        var fighter = go.AddComponent<FighterController>();
        go.AddComponent<T>();
        go.AddComponent<Collider>();
        var distance = Child(go, "Distance");
        distance.AddComponent<Collider>();
        distance.AddComponent<DistanceDetector>();
        // One child per BodyParts value, each with its own collider and an AttackDetector marked
        // with that part.
        foreach (BodyParts part in Enum.GetValues(typeof(BodyParts)))
        {
            var body = Child(go, part.ToString());
            body.AddComponent<Collider>();
            body.AddComponent<AttackDetector>().BodyPart = part;
        }
        foreach (var name in new[] { "FistLeft", "FistRight" })
        {
            var fist = Child(go, name);
            fist.AddComponent<Collider>();
            fist.AddComponent<FistScript>();
        }
        // The fighter's transform is already placed, so the Splash child starts at the fighter's
        // position.
        fighter.SplashPlaceholder = Child(go, "Splash").transform;
    }
}
