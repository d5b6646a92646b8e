/*
 * Every frame sets the global maximum shader LOD to the LOD field.
 */
using UnityEngine;

public class ShaderLODTester : MonoBehaviour {
	public int LOD=0;
	
	void Start () {
	
	}
	
	void Update () {
		Shader.globalMaximumLOD = LOD;
	}
}
