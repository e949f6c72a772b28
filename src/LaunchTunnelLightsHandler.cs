/// <summary>
/// Lights tunnel light i exactly when bit i of World.LaunchTunnelLightState is set.
/// </summary>
public class LaunchTunnelLightsHandler
{
    public WorldScript World { get; private set; }

    public LaunchTunnelLightsHandler(WorldScript world)
    {
        World = world;
    }

    public void UpdateLights()
    {
        for (int i = 0; i < World.LaunchTunnelLights.Length; i++)
            World.LaunchTunnelLights[i].SetActive((World.LaunchTunnelLightState & (1 << i)) != 0);
    }
}
