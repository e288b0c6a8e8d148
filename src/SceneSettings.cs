/*
 * Plain container for terrain, tree and detail rendering values, plus a flag marking whether they
 * were initialized.
 */
using UnityEngine;

public class SceneSettings {

	public bool  sceneInitialized = false;

	public float detailObjectDistance = 0;
	public float detailObjectDensity  = 0;
	public float treeDistance         = 0;
 	public float nearTerrainPixelError = 0;
	public float terrainTreesBillboardStart = 0;
	public int   maxMeshTrees    = 0;
	public int   heightmapMaximumLOD = 0;

}
