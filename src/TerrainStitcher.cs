/*
 * Links nine terrains laid out as a three-by-three grid to their edge neighbours at start, so
 * Unity can match the seams between adjacent tiles.
 */
using UnityEngine;

public class TerrainStitcher : MonoBehaviour {

	// Members
	public Terrain TerrainC;
	public Terrain TerrainNW;
	public Terrain TerrainN;
	public Terrain TerrainNE;
	public Terrain TerrainW;
	public Terrain TerrainE;
	public Terrain TerrainSW;
	public Terrain TerrainS;
	public Terrain TerrainSE;

	// Methods
	void Start () 
	{
		// SetNeighbors takes the left, top, right and bottom tiles in that order. Null marks an
		// outer edge of the grid.
		TerrainNW.SetNeighbors (null, null, TerrainN, TerrainW);
		TerrainN.SetNeighbors (TerrainNW, null, TerrainNE, TerrainC);
		TerrainNE.SetNeighbors (TerrainN, null, null, TerrainE);
		TerrainW.SetNeighbors (null, TerrainNW, TerrainC, TerrainSW);
		TerrainC.SetNeighbors (TerrainW, TerrainN, TerrainE, TerrainS);
		TerrainE.SetNeighbors (TerrainC, TerrainNE, null, TerrainSE);
		TerrainSW.SetNeighbors (null, TerrainW, TerrainS, null);
		TerrainS.SetNeighbors (TerrainSW, TerrainC, TerrainSE, null);
		TerrainSE.SetNeighbors (TerrainS, TerrainE, null, null);
	}
}
