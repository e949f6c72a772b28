/*
 * Base for the flight modes inside the atmosphere. Enter hides the cursor and title canvas, shows
 * the cockpit, terrain, entities and sunlight, and tints the skybox, fog and stars from the
 * world's sky settings. Process repeats that tinting every frame, turns the sun and sky, and
 * drives the ambient and engine loops. Subclasses call base.Process before their own input
 * handling.
 */
using System;
using UnityEngine;

public abstract class AtmosphereMode : Mode
{
    public AtmosphereMode(WorldScript world)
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
        World.TerrainGroup.gameObject.SetActive(true);
        World.WorldEntityGroup.gameObject.SetActive(true);
        World.SunLight.GetComponent<Light>().enabled = true;
        World.Skybox.GetComponent<Renderer>().material.SetColor("_Color", World.SkyColor);
        RenderSettings.fog = true;
        RenderSettings.fogColor = World.SkyColor;
        Color col = World.Starbox.GetComponent<Renderer>().material.color;
        col.a = World.StarAlpha;
        World.Starbox.GetComponent<Renderer>().material.SetColor("_Color", col);
    }

    protected override void Process()
    {
        // This is re-applied every frame so changes to SkyColor or StarAlpha show at once. Only
        // the star material's alpha is replaced; its RGB is kept.
        World.Skybox.GetComponent<Renderer>().material.SetColor("_Color", World.SkyColor);
        RenderSettings.fog = true;
        RenderSettings.fogColor = World.SkyColor;
        Color col = World.Starbox.GetComponent<Renderer>().material.color;
        col.a = World.StarAlpha;
        World.Starbox.GetComponent<Renderer>().material.SetColor("_Color", col);

        // Rotate works in degrees, so at a multiplier of 1 the sun turns a third of a degree per
        // second and a full turn takes 1080 seconds.
        World.SunLight.transform.Rotate(new Vector3(1.0f / 3.0f, 0, 0) * Time.deltaTime * World.SunMoveMultiplier);
        World.SkyContainer.transform.rotation = World.SunLight.transform.rotation;
        World.SkyboxCamera.transform.rotation = World.PrimaryCamera.transform.rotation;

        World.SetAudioAmbientVolume(World.IsInAtmosphere() ? 1 : 0);
        // Engine volume is zero with systems off or the ship crashed. Otherwise it is speed over
        // max speed times 0.75, so half speed gives 0.375, and once destroyed a random factor
        // makes it flicker. Pitch is speed times 0.15, fixed at 0.75 when destroyed.
        World.SetAudioShipEngine(World.ShipSystemsOn ? (World.ShipCrashed ? 0 : World.ShipVelocity / World.ShipMaxSpeed * 0.75f * (World.ShipDestroyed ? UnityEngine.Random.Range(0f, 1f) : 1f)) : 0, World.ShipDestroyed ? 0.75f : World.ShipVelocity * 0.15f);
    }

    protected override void ProcessAudio()
    {
        World.SetAudioAmbientVolume(World.IsInAtmosphere() ? 1 : 0);
        World.SetAudioShipEngine(World.ShipSystemsOn ? (World.ShipCrashed ? 0 : World.ShipVelocity / World.ShipMaxSpeed * 0.75f * (World.ShipDestroyed ? UnityEngine.Random.Range(0f, 1f) : 1f)) : 0, World.ShipDestroyed ? 0.75f : World.ShipVelocity * 0.15f);
    }
}
