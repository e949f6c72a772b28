using UnityEngine;

/// <summary>
/// A state of the game; WorldScript runs the active mode once a frame, and its Allow flags say
/// which parts of the world go on while it is active.
/// </summary>
public abstract class Mode
{
    public WorldScript World { get; private set; }

    /// <summary>
    /// The seconds this mode has been processed.
    /// </summary>
    public float ModeTime { get; private set; }

    public Mode(WorldScript world)
    {
        this.World = world;
        Init();
    }

    public virtual bool AllowPauseMenu => true;
    public virtual bool AllowConsole => true;
    public virtual bool AllowProcessCooldowns => true;
    public virtual bool AllowProcessSky => true;
    public virtual bool AllowProcessEntities => true;
    public virtual bool AllowProcessShipControls => true;
    public virtual bool AllowSoundLoops => true;

    /// <summary>
    /// Runs once on creation.
    /// </summary>
    protected virtual void Init()
    {
    }

    public virtual void Enter()
    {
    }

    public virtual void Exit()
    {
    }

    protected virtual void Process()
    {
    }

    protected virtual void ProcessAudio()
    {
    }

    public void ProcessFrame()
    {
        this.ModeTime += Time.deltaTime;
        Process();
        if (AllowSoundLoops)
            ProcessAudio();
        else
        {
            World.SetAudioAmbientVolume(0);
            World.SetAudioShipEngine(0, 1);
        }
    }
}
