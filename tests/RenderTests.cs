/*
 * Checks that each camera's render helpers change shared render state only while that camera
 * renders and restore it afterwards. A probe records what each camera sees in OnPreRender. It also
 * checks the sun billboard's orientation and the neighbours the terrain stitcher assigns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RenderTests
{
    // Added after the camera's own scripts, so it sees what they set up for the render.
    class RenderProbe : MonoBehaviour
    {
        public int Renders;
        public bool FogDuringRender;
        public Material TerrainMaterialDuringRender;

        /// <summary>
        /// Counts renders and captures the fog flag and the main terrain's material at that moment.
        /// The test compares these snapshots with the state after the frames have run.
        /// </summary>
        void OnPreRender()
        {
            Renders++;
            FogDuringRender = RenderSettings.fog;
            TerrainMaterialDuringRender = Play.World.TerrainMain.materialTemplate;
        }
    }

    [Fact]
    public void RenderHelpersActOnlyAroundTheirCameras()
    {
        WorldScript world = Play.Flying();
        RenderProbe skyProbe = world.SkyboxCamera.gameObject.AddComponent<RenderProbe>();
        RenderProbe primaryProbe = world.PrimaryCamera.gameObject.AddComponent<RenderProbe>();
        GameObject scanner = PlayerLoop.SceneObjects.First(o => o.GetComponent<RenderTextureFramerateLimiter>() != null);
        RenderProbe scannerProbe = scanner.AddComponent<RenderProbe>();
        Material terrainMaterial = world.TerrainMain.materialTemplate;

        Play.Run("frames 60");

        // The skybox camera renders without fog while the primary camera renders with it, and fog
        // is on again afterwards.
        Assert.False(skyProbe.FogDuringRender);
        Assert.True(primaryProbe.FogDuringRender);
        Assert.True(RenderSettings.fog);
        // The scanner camera sees its replacement material, while the primary camera and the
        // terrain afterwards keep the original template.
        Assert.Same(scanner.GetComponent<CameraTerrainMaterialReplacerScript>().ReplaceMaterial, scannerProbe.TerrainMaterialDuringRender);
        Assert.Same(terrainMaterial, primaryProbe.TerrainMaterialDuringRender);
        Assert.Same(terrainMaterial, world.TerrainMain.materialTemplate);
        // 10 frames a second at most, as its FrameRate says.
        Assert.InRange(scannerProbe.Renders, 8, 10);
        // The primary camera renders once in every one of the 60 frames, with no limit.
        Assert.Equal(60, primaryProbe.Renders);
    }

    [Fact]
    public void SunFacesItsCameraAndTerrainsAreStitched()
    {
        WorldScript world = Play.Flying();
        Play.Run("axis Horizontal 1", "frames 30");

        BillboardScript sun = world.SkyContainer.GetComponentsInChildren<BillboardScript>()[0];
        // After 30 frames of turning, the sun's forward and up vectors match the skybox camera's
        // within 0.001.
        Assert.True(Vector3.Distance(world.SkyboxCamera.transform.forward, sun.transform.forward) < 0.001f);
        Assert.True(Vector3.Distance(world.SkyboxCamera.transform.up, sun.transform.up) < 0.001f);

        TerrainStitcher stitcher = world.TerrainGroup.GetComponent<TerrainStitcher>();
        Assert.Same(stitcher.TerrainW, world.TerrainMain.leftNeighbor);
        Assert.Same(stitcher.TerrainN, world.TerrainMain.topNeighbor);
        Assert.Same(stitcher.TerrainE, world.TerrainMain.rightNeighbor);
        Assert.Same(stitcher.TerrainS, world.TerrainMain.bottomNeighbor);
        // The main terrain is linked to all four edge terrains, while the NW corner has no top
        // neighbour.
        Assert.Null(stitcher.TerrainNW.topNeighbor);
    }
}
