/*
 * Builds 2000 random instances of the "ast_cone_BG" resource in a 40-unit cube around the origin,
 * with random rotations and scales from 0.2 to 1. It passes them to EvilCombineChildren, which
 * merges them into meshes of at most 5000 vertices each under this transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class Provetta : MonoBehaviour {
	
	void Start () {
		string prefab = "ast_cone_BG";
		int maximumTrisNum = 5000; // most max vertices per mesh
		// how many: 
        int many = 2000;
        List<Vector3> _positions = new List<Vector3>();	
        List<Vector3> _scales = new List<Vector3>();
        List<Quaternion> _rotations = new List<Quaternion>();
        float dim = 20; // a quanto distanza			
		float minscale = .2f;
		float maxscale =  1f;
		
		for(int _stelle =0; _stelle< many; _stelle++){
            _positions.Add( new Vector3( UnityEngine.Random.Range(-dim,dim),UnityEngine.Random.Range(-dim,dim),UnityEngine.Random.Range(-dim,dim)));
            // The four random components give a quaternion that is not unit length; the combiner
            // normalizes each one before use.
            _rotations.Add( new Quaternion ( UnityEngine.Random.Range(-dim,dim), UnityEngine.Random.Range(-dim,dim), UnityEngine.Random.Range(-dim,dim),UnityEngine.Random.Range(-dim,dim)  ) );
            _scales.Add( new Vector3(UnityEngine.Random.Range(minscale,maxscale),Random.Range(minscale,maxscale) ,Random.Range(minscale,maxscale) ));
		}
		
		EvilCombineChildren _eva = new EvilCombineChildren();
		_eva.EvilCombine(transform, prefab, _scales, _rotations, _positions,maximumTrisNum, false, 0 );	
	}
	
}
