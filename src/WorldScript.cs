using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's main script: it holds the scene's objects and the ship's state, runs the
/// cooldowns, the sky and the ship each frame, and hands the rest of the frame to the active mode.
/// </summary>
public class WorldScript : MonoBehaviour
{
    /// <summary>
    /// The top of the atmosphere; the dock lies below the level, from -50 to -70.
    /// </summary>
    public const float AtmosphereHeight = 100;

    // Scene objects
    public GameObject Cockpit;
    public Canvas CockpitCanvas;
    public Canvas TitleCanvas;
    public Transform TerrainGroup;
    public Transform WorldEntityGroup;
    public GameObject SunLight;
    public GameObject Skybox;
    public GameObject Starbox;
    public GameObject SkyContainer;
    public Camera SkyboxCamera;
    public Camera PrimaryCamera;
    public GameObject CockpitViewOverlay;
    public GameObject ConsolePanel;
    public InputField ConsoleInput;
    public Text ConsoleOutput;
    public GameObject HelpPanel;
    public Text CockpitMessage;
    public Text CockpitStats;
    public GameObject LaunchDoorUpper;
    public GameObject LaunchDoorLower;
    public GameObject LaunchDoorLevelNum;
    public GameObject[] LaunchTunnelLights;
    public Terrain TerrainMain;

    // Prefabs
    public Transform PrefabMenuItem;
    public Transform PrefabExplosion;
    public Transform PrefabLaserStrike;
    public Transform PrefabLaserBeam;
    public Transform PrefabLaserBolt;
    public Transform PrefabTurret;
    public Transform PrefabTurretSmoke;
    public Transform PrefabSaucer;
    public Transform PrefabPilotMarker;

    // Sounds
    public AudioSource AudioAmbient;
    public AudioSource AudioShipEngineNoise;
    public AudioSource AudioMusicTheme;
    public AudioSource AudioShipSystemsOn;
    public AudioSource AudioShipSystemsOff;
    public AudioSource AudioShipAirlockOpen;
    public AudioSource AudioShipAirlockClosed;
    public AudioSource AudioLaunchDoorsOpen;
    public AudioSource AudioMenuUp;
    public AudioSource AudioMenuDown;
    public AudioSource AudioMenuMove;
    public AudioSource AudioPilotFootstep;
    public AudioSource AudioPilotKnock;
    public AudioSource AudioTurretLock;
    public AudioSource AudioTurretLockComplete;

    // World state
    public int WorldLevel = 1;
    public List<WorldEntity> Entities = new List<WorldEntity>();
    public LaunchTunnelLightsHandler LaunchTunnelLightsHandler;
    public int LaunchTunnelLightState = 1;
    public float LaunchTunnelLightChangeCooldown;
    public float LaunchDoorLevelChangeCooldown;
    public float SaucerSpawnCooldown;
    public Color SkyColor;
    public float StarAlpha;
    public float SunMoveMultiplier = 1;

    // Ship state
    public float InputVelocity;
    public float InputRoll;
    public float InputPitch;
    public float InputYaw;
    public float InputLateralThrust;
    public float InputVerticalThrust;
    public bool InputVelocityEnabled;
    public float ShipActiveRoll;
    public float ShipActivePitch;
    public float ShipActiveYaw;
    public float ShipActiveLateralThrust;
    public float ShipActiveVerticalThrust;
    public float ShipVelocity;
    public float ShipMinSpeed = 2;
    public float ShipMaxSpeed = 8;
    public float ShipShields;
    public float ShipMaxShields = 2000;
    public bool ShipSystemsOn;
    public bool ShipAirlockOpen;
    public bool ShipCrashed;
    public bool ShipDestroyed;

    // Stats
    public int StatScore;
    public int StatEnemiesDestroyed;
    public int StatPilotsRescued;

    private Mode activeMode;
    private float messageCooldown;
    private float shipDestroyedCooldown;
    private float shipJitter;

    // Degrees per second of turn for each unit of pitch, yaw and roll, and units per second of
    // change of the ship's active controls and speed.
    private const float ShipTurnRate = 30;
    private const float ShipControlRate = 4;

    private static readonly Color DayColor = new Color(0.5f, 0.7f, 1f);
    private static readonly Color NightColor = new Color(0.02f, 0.02f, 0.08f);

    public Mode ActiveMode
    {
        get { return activeMode; }
        set
        {
            if (activeMode != null)
                activeMode.Exit();
            activeMode = value;
            activeMode.Enter();
        }
    }

    public float GroundDistance => PrimaryCamera.transform.position.y - TerrainMain.SampleHeight(PrimaryCamera.transform.position);

    public Vector3 PlayerPosition => PrimaryCamera.transform.position;

    void Start()
    {
        LaunchTunnelLightsHandler = new LaunchTunnelLightsHandler(this);
        LaunchDoorLevelNum.GetComponent<TextMesh>().text = WorldLevel.ToString("d2");
        ActiveMode = new TitleMode(this);
    }

    void Update()
    {
        if (ActiveMode.AllowProcessCooldowns)
        {
            Cooldown(ref LaunchDoorLevelChangeCooldown);
            if (Cooldown(ref messageCooldown))
                CockpitMessage.text = string.Empty;

            if (ActiveMode.AllowProcessEntities && IsInAtmosphere() && Cooldown(ref SaucerSpawnCooldown) &&
                !Entities.Any(e => !e.IsDestroyed() && e.ObjectC.GetComponent<EntitySaucerScript>() != null))
            {
                CreateEntity(PrefabSaucer, new Vector3(Random.Range(-100f, 100f), AtmosphereHeight - 10, Random.Range(-100f, 100f)), Quaternion.identity);
            }

            // A destroyed ship leaves the level a few seconds later.
            if (ShipDestroyed && Cooldown(ref shipDestroyedCooldown))
            {
                ClearLevel();
                ActiveMode = new TitleMode(this);
            }

            Cockpit.transform.localPosition = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shipJitter * 0.01f;
            shipJitter -= shipJitter * Mathf.Min(1, 3 * Time.deltaTime);
        }

        if (ActiveMode.AllowProcessSky)
            ProcessSky();

        if (ActiveMode.AllowProcessShipControls && ShipSystemsOn)
            ProcessShip();

        CockpitStats.text = string.Format("Shields {0:0}  Score {1}  Enemies {2}  Pilots {3}", ShipShields, StatScore, StatEnemiesDestroyed, StatPilotsRescued);

        // A key that opens a mode is not seen again by that mode in this frame.
        if (ActiveMode.AllowPauseMenu && Input.GetButtonDown("Cancel"))
        {
            ActiveMode = new PauseMode(this, ActiveMode);
            return;
        }
        if (ActiveMode.AllowConsole && Input.GetKeyDown(KeyCode.BackQuote))
        {
            ActiveMode = new ConsoleMode(this, ActiveMode);
            return;
        }

        ActiveMode.ProcessFrame();

        foreach (WorldEntity entity in Entities.ToList())
        {
            if (entity.IsDestroyed())
            {
                entity.Destroy();
                Entities.Remove(entity);
            }
            else
            {
                entity.UpdatePositions();
            }
        }
    }

    /// <summary>
    /// The sky follows the sun's height: the day colour while it is up, dark with stars at night.
    /// </summary>
    void ProcessSky()
    {
        float day = Mathf.Clamp(-SunLight.transform.forward.y * 5, 0, 1);
        SkyColor = new Color(Mathf.Lerp(NightColor.r, DayColor.r, day), Mathf.Lerp(NightColor.g, DayColor.g, day), Mathf.Lerp(NightColor.b, DayColor.b, day));
        StarAlpha = 1 - day;
    }

    /// <summary>
    /// Each active control moves toward its input at a steady rate, then the ship turns about its
    /// own axes and moves; in the level it wraps on the 200-unit square and rests on the ground.
    /// </summary>
    void ProcessShip()
    {
        float step = ShipControlRate * Time.deltaTime;
        ShipActiveRoll = Toward(ShipActiveRoll, InputRoll, step);
        ShipActivePitch = Toward(ShipActivePitch, InputPitch, step);
        ShipActiveYaw = Toward(ShipActiveYaw, InputYaw, step);
        ShipActiveLateralThrust = Toward(ShipActiveLateralThrust, InputLateralThrust, step);
        ShipActiveVerticalThrust = Toward(ShipActiveVerticalThrust, InputVerticalThrust, step);
        ShipVelocity = Toward(ShipVelocity, InputVelocityEnabled ? InputVelocity : 0, step);

        Transform ship = PrimaryCamera.transform;
        ship.Rotate(new Vector3(ShipActivePitch, ShipActiveYaw, ShipActiveRoll) * ShipTurnRate * Time.deltaTime);
        ship.position += (ship.forward * ShipVelocity + ship.right * ShipActiveLateralThrust + ship.up * ShipActiveVerticalThrust) * Time.deltaTime;

        if (IsInAtmosphere())
        {
            Vector3 p = ship.position;
            p.x = p.x > 100 ? p.x - 200 : p.x < -100 ? p.x + 200 : p.x;
            p.z = p.z > 100 ? p.z - 200 : p.z < -100 ? p.z + 200 : p.z;
            p.y = Mathf.Max(p.y, TerrainMain.SampleHeight(p));
            ship.position = p;
        }
    }

    static float Toward(float value, float target, float step)
    {
        return value < target ? Mathf.Min(value + step, target) : Mathf.Max(value - step, target);
    }

    /// <summary>
    /// Counts c down while it is above 0; true once it is 0 or less.
    /// </summary>
    public bool Cooldown(ref float c)
    {
        if (c > 0)
            c -= Time.deltaTime;
        return c <= 0;
    }

    public bool IsCool(float c)
    {
        return c <= 0;
    }

    /// <summary>
    /// True during the first share of each of the timesPerSecond blinks in a second.
    /// </summary>
    public bool IsBlink(int timesPerSecond, float share)
    {
        return Time.time * timesPerSecond % 1 < share;
    }

    public void ShowGoodMessage(string text)
    {
        ShowMessage(text, new Color(0.25f, 1, 0.25f));
    }

    public void ShowBadMessage(string text)
    {
        ShowMessage(text, new Color(1, 0.25f, 0.25f));
    }

    void ShowMessage(string text, Color color)
    {
        CockpitMessage.text = text;
        CockpitMessage.color = color;
        messageCooldown = 3;
    }

    public void PrintConsole(string format, params object[] args)
    {
        ConsoleOutput.text += string.Format(format, args) + "\n";
    }

    public void RunConsoleCommand(string cmd)
    {
        switch (cmd.Trim())
        {
            case "":
                break;
            case "help":
                PrintConsole("Commands: help, version, debug");
                break;
            case "version":
                PrintConsole("Version {0}", Common.Version);
                break;
            case "debug":
                Common.DebugMode = !Common.DebugMode;
                PrintConsole("Debug mode is {0}", Common.DebugMode ? "on" : "off");
                break;
            default:
                PrintConsole("Unknown command '{0}'", cmd);
                break;
        }
    }

    public void SetAudioAmbientVolume(float volume)
    {
        AudioAmbient.volume = volume;
    }

    public void SetAudioShipEngine(float volume, float pitch)
    {
        AudioShipEngineNoise.volume = volume;
        AudioShipEngineNoise.pitch = pitch;
    }

    public bool IsInAtmosphere()
    {
        return PrimaryCamera.transform.position.y > -50 && PrimaryCamera.transform.position.y < AtmosphereHeight;
    }

    public void ClearEntities()
    {
        foreach (WorldEntity entity in Entities)
            entity.Destroy();
        Entities.Clear();
    }

    public void ClearLevel()
    {
        ClearEntities();
        ShipCrashed = false;
        ShipDestroyed = false;
        ShipAirlockOpen = false;
    }

    public void ClearShipMovement()
    {
        InputVelocity = 0;
        InputRoll = 0;
        InputPitch = 0;
        InputYaw = 0;
        InputLateralThrust = 0;
        InputVerticalThrust = 0;
        ShipActiveRoll = 0;
        ShipActivePitch = 0;
        ShipActiveYaw = 0;
        ShipActiveLateralThrust = 0;
        ShipActiveVerticalThrust = 0;
        ShipVelocity = 0;
    }

    /// <summary>
    /// Places the level's turrets, more at higher levels, and its pilots on the ground, and sets
    /// the first saucer's delay.
    /// </summary>
    public void PrepareLevel()
    {
        for (int i = 0; i < 2 + WorldLevel; i++)
            CreateEntity(PrefabTurret, RandomGroundPosition(), Quaternion.identity);
        for (int i = 0; i < 3; i++)
            CreateEntity(PrefabPilotMarker, RandomGroundPosition(), Quaternion.identity);
        SaucerSpawnCooldown = Random.Range(30f, 60f);
        ShipSystemsOn = true;
    }

    Vector3 RandomGroundPosition()
    {
        Vector3 p = new Vector3(Random.Range(-100f, 100f), 0, Random.Range(-100f, 100f));
        p.y = TerrainMain.SampleHeight(p);
        return p;
    }

    /// <summary>
    /// Shakes the view by an amount that dies away; the cockpit moves, the ship does not.
    /// </summary>
    public void JitterShip(float amount)
    {
        shipJitter = Mathf.Max(shipJitter, amount);
    }

    public void DamageShip(float damage, bool showMessage)
    {
        ShipShields = Mathf.Max(0, ShipShields - damage);
        if (showMessage)
            ShowBadMessage("Shields Hit");
        if (ShipShields <= 0 && !ShipDestroyed)
            DestroyShip("Ship Destroyed");
    }

    public void DestroyShip(string message)
    {
        ShipDestroyed = true;
        ShowBadMessage(message);
        shipDestroyedCooldown = 4;
    }

    public WorldEntity CreateEntity(Transform prefab, Vector3 position, Quaternion rotation)
    {
        WorldEntity entity = new WorldEntity(this, prefab);
        entity.ObjectC.rotation = rotation;
        entity.Position = position;
        entity.UpdatePositions();
        Entities.Add(entity);
        return entity;
    }

    public void CreateExplosion(Vector3 position, Quaternion rotation)
    {
        CreateEntity(PrefabExplosion, position, rotation);
    }

    public void CreateLaserStrike(Vector3 position, Quaternion rotation)
    {
        CreateEntity(PrefabLaserStrike, position, rotation);
    }

    /// <summary>
    /// The beam starts at from and is stretched along its forward axis to reach to.
    /// </summary>
    public void CreateLaserBeam(Vector3 from, Vector3 to)
    {
        WorldEntity entity = CreateEntity(PrefabLaserBeam, from, Quaternion.LookRotation(to - from, Vector3.up));
        entity.ObjectC.localScale = new Vector3(1, 1, Vector3.Distance(from, to));
        entity.UpdatePositions();
    }

    /// <summary>
    /// The game's distances are in world units.
    /// </summary>
    public float ToWorldUnits(float distance)
    {
        return distance;
    }
}
