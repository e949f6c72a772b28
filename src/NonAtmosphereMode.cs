using UnityEngine;

/// <summary>
/// The dock and the launch tunnel, out of the planet: the cockpit shows, the level and the sky
/// stay hidden.
/// </summary>
public abstract class NonAtmosphereMode : Mode
{
    public NonAtmosphereMode(WorldScript world)
    : base(world)
    {
    }

    public override void Enter()
    {
        base.Enter();

        Cursor.visible = false;
        World.Cockpit.SetActive(true);
        World.CockpitCanvas.gameObject.SetActive(true);
        World.TitleCanvas.gameObject.SetActive(false);
        World.TerrainGroup.gameObject.SetActive(false);
        World.WorldEntityGroup.gameObject.SetActive(false);
        World.SunLight.GetComponent<Light>().enabled = false;
        RenderSettings.fog = false;
        Color col = World.Starbox.GetComponent<Renderer>().material.color;
        col.a = 1;
        World.Starbox.GetComponent<Renderer>().material.SetColor("_Color", col);
    }

    protected override void Process()
    {
        RenderSettings.fog = false;
        World.SkyboxCamera.transform.rotation = World.PrimaryCamera.transform.rotation;
    }
}
