/// <summary>
/// The player's settings, changed in the Options menu.
/// </summary>
public static class WorldSettings
{
    public static readonly ControlSettings Controls = new ControlSettings();

    public class ControlSettings
    {
        public bool InvertY = false;
    }
}
