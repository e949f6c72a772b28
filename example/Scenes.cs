/*
 * Registers a builder for each of the two scenes by name. When one runs, it creates that scene's
 * objects in code and stores them in the fields of the scene's script, so WorldScript and
 * TitleScript find them when they start. Make creates an object under a parent. The game builder
 * fills some fields by reflection: TerrainStitcher's tile fields by name, and every public
 * AudioSource field of WorldScript by type.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity editor's part: builds the two scenes with every object that the scripts need,
/// wired as the Inspector would. The art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    public const string Title = "Title";
    public const string Game = "Fractalus";

    public static void Register()
    {
        SceneManager.Scenes[Title] = BuildTitle;
        SceneManager.Scenes[Game] = BuildGame;
    }

    /// <summary>
    /// With worldPositionStays false, SetParent keeps the local values, so a later localPosition is
    /// relative to the parent; a null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        GameObject o = new GameObject(name, types);
        o.transform.SetParent(parent, false);
        return o;
    }

    static T Make<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    static Text MakeText(string name, Transform parent, string text, float y)
    {
        Text t = Make<Text>(name, parent);
        t.text = text;
        t.transform.localPosition = new Vector3(0, y, 0);
        return t;
    }

    static void BuildTitle()
    {
        // TitleScript is made first because its PlayClick becomes the Play button's click listener
        // below.
        TitleScript title = Make<TitleScript>("Title", null);
        Canvas canvas = Make<Canvas>("Canvas", null);
        GameObject play = Make("Play", canvas.transform, typeof(RectTransform), typeof(Text), typeof(Button));
        play.GetComponent<Text>().text = "Play";
        play.GetComponent<Button>().onClick.AddListener(title.PlayClick);
    }

    static void BuildGame()
    {
        WorldScript w = Make<WorldScript>("World", null);

        // Cameras, cockpit and sky
        w.PrimaryCamera = Make<Camera>("Primary Camera", null);
        // Cockpit and overlay hang under the primary camera, which is the ship, so they move and
        // turn with it.
        w.Cockpit = Make("Cockpit", w.PrimaryCamera.transform);
        w.CockpitViewOverlay = Make("Cockpit View Overlay", w.PrimaryCamera.transform, typeof(Renderer));
        w.SkyboxCamera = Make<Camera>("Skybox Camera", null);
        w.SkyboxCamera.gameObject.AddComponent<RenderFogReplacer>();
        w.SunLight = Make<Light>("Sun Light", null).gameObject;
        // Tilted 45 degrees down, the sun's forward.y is about -0.71; ProcessSky multiplies its
        // negation by 5, giving 3.5, and clamps that to 1, so the scene starts in full day.
        w.SunLight.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
        w.SkyContainer = Make("Sky Container", null);
        w.Skybox = Make("Skybox", w.SkyContainer.transform, typeof(Renderer));
        w.Starbox = Make("Starbox", w.SkyContainer.transform, typeof(Renderer));
        BillboardScript sun = Make<BillboardScript>("Sun", w.SkyContainer.transform);
        sun.transform.localPosition = new Vector3(0, 0, 100);
        sun.Camera = w.SkyboxCamera;

        // Canvases
        w.TitleCanvas = Make<Canvas>("Title Canvas", null);
        MakeText("Title", w.TitleCanvas.transform, "Title", 100);
        w.CockpitCanvas = Make<Canvas>("Cockpit Canvas", null);
        // Both start empty, so Program's VisibleTexts skips them until a message or the stats are
        // set.
        w.CockpitMessage = MakeText("Message", w.CockpitCanvas.transform, string.Empty, 120);
        w.CockpitStats = MakeText("Stats", w.CockpitCanvas.transform, string.Empty, -150);
        Canvas overlay = Make<Canvas>("Overlay Canvas", null);
        w.ConsolePanel = Make("Console Panel", overlay.transform);
        w.ConsoleInput = Make<InputField>("Console Input", w.ConsolePanel.transform);
        w.ConsoleOutput = MakeText("Console Output", w.ConsolePanel.transform, string.Empty, 100);
        w.ConsolePanel.SetActive(false);
        w.HelpPanel = Make("Help Panel", overlay.transform);
        MakeText("Help", w.HelpPanel.transform, "Help: Vertical and Horizontal steer, Throttle sets the speed, Fire shoots, Land/Launch lands and takes off, Systems and Airlock work when landed; Cancel goes back", 0);
        w.HelpPanel.SetActive(false);

        // Terrain: nine flat 200-unit tiles, the level in the middle
        w.TerrainGroup = Make("Terrain Group", null).transform;
        TerrainStitcher stitcher = w.TerrainGroup.gameObject.AddComponent<TerrainStitcher>();
        Camera scanner = Make<Camera>("Scanner Camera", null);
        scanner.gameObject.AddComponent<RenderTextureFramerateLimiter>().FrameRate = 10;
        CameraTerrainMaterialReplacerScript replacer = scanner.gameObject.AddComponent<CameraTerrainMaterialReplacerScript>();
        replacer.ReplaceMaterial = new Material();
        string[] names = { "NW", "N", "NE", "W", "C", "E", "SW", "S", "SE" };
        replacer.Targets = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            Terrain t = Make<Terrain>("Terrain " + names[i], w.TerrainGroup);
            // Column i % 3 and row i / 3 give 200-unit steps: NW (i = 0) sits at (-300, 0, 100), C
            // (i = 4) at (-100, 0, -100) and SE (i = 8) at (100, 0, -300).
            t.transform.localPosition = new Vector3(-300 + i % 3 * 200, 0, 100 - i / 3 * 200);
            t.materialTemplate = new Material();
            // Each tile goes to the TerrainStitcher field named Terrain plus its compass name;
            // GetField returns null for a name the class lacks, and SetValue then throws.
            typeof(TerrainStitcher).GetField("Terrain" + names[i]).SetValue(stitcher, t);
            replacer.Targets[i] = t.gameObject;
        }
        // Read only after the loop has filled the stitcher's fields.
        w.TerrainMain = stitcher.TerrainC;
        w.WorldEntityGroup = Make("World Entity Group", null).transform;

        // The dock and its launch tunnel, below the level
        Transform dock = Make("Dock", null).transform;
        dock.localPosition = new Vector3(40, -50, 0);
        w.LaunchDoorUpper = Make("Launch Door Upper", dock);
        w.LaunchDoorLower = Make("Launch Door Lower", dock);
        w.LaunchDoorLevelNum = Make("Launch Door Level Num", dock, typeof(TextMesh));
        // Five lights, one for each of the low five bits of LaunchTunnelLightState, 15 units apart
        // from x = -40 to x = 20.
        w.LaunchTunnelLights = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            w.LaunchTunnelLights[i] = Make("Launch Tunnel Light " + i, dock, typeof(Light));
            w.LaunchTunnelLights[i].transform.localPosition = new Vector3(-40 + i * 15, 3, 0);
        }

        // Sounds
        Transform audio = Make("Audio", null).transform;
        // Each public AudioSource field gets its own object named after the field, so a new such
        // field in WorldScript is filled with no change here.
        foreach (System.Reflection.FieldInfo f in typeof(WorldScript).GetFields())
            if (f.FieldType == typeof(AudioSource))
                f.SetValue(w, Make<AudioSource>(f.Name, audio));

        // Prefabs, under an inactive holder
        Transform prefabs = Make("Prefabs", null).transform;
        // Prefabs under an inactive holder stay inactive in the hierarchy, so their scripts do not
        // run; WorldEntity instantiates them under the world entity group.
        prefabs.gameObject.SetActive(false);
        w.PrefabMenuItem = Make("Menu Item", prefabs, typeof(RectTransform), typeof(Text), typeof(MenuItemEvent)).transform;
        w.PrefabExplosion = MakeEffect<EntityExplosionScript>("Explosion", prefabs, true);
        w.PrefabLaserStrike = MakeEffect<EntityLaserStrikeScript>("Laser Strike", prefabs, true);
        w.PrefabTurretSmoke = MakeEffect<EntityTurretSmokeScript>("Turret Smoke", prefabs, false);
        w.PrefabLaserBeam = Make<EntityLaserBeamScript>("Laser Beam", prefabs).transform;
        // The beam's renderer is a child, so the z scale that CreateLaserBeam sets on the parent
        // stretches it.
        Make("Beam", w.PrefabLaserBeam, typeof(Renderer));
        w.PrefabLaserBolt = Make<EntityLaserBoltScript>("Laser Bolt", prefabs).transform;
        Make("Bolt", w.PrefabLaserBolt, typeof(Renderer));
        w.PrefabTurret = Make<EntityTurretScript>("Turret", prefabs).transform;
        w.PrefabSaucer = Make<EntitySaucerScript>("Saucer", prefabs).transform;
        Make("Light Ring", w.PrefabSaucer);
        w.PrefabPilotMarker = Make<EntityPilotMarkerScript>("Pilot Marker", prefabs).transform;
    }

    /// <summary>
    /// T must be a WorldEntityBehaviour because WorldEntity reads that component from every
    /// instance it makes.
    /// </summary>
    static Transform MakeEffect<T>(string name, Transform parent, bool withLight) where T : WorldEntityBehaviour
    {
        Transform effect = Make<T>(name, parent).transform;
        Make("Particles", effect, typeof(ParticleSystem));
        if (withLight)
            Make("Light", effect, typeof(Light));
        return effect;
    }
}
