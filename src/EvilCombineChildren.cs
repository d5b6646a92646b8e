using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EvilCombineChildren 
{

    public void  EvilCombine (Transform _father,string _prefab, List<Vector3> _scales,List<Quaternion> _rotations, List<Vector3> _positions, int _maxVertexPerMesh, bool _generateTriangleStrips , int _levelForceAllColliders )
    {
		 // qui carica l'asteroide in memoria!
		Object prefab = Resources.Load(_prefab);

		GameObject singleInstance = Object.Instantiate(prefab) as GameObject;

		MeshFilter filter = singleInstance.GetComponent<MeshFilter>();	
		
		// colliders
		bool _addMeshCollider=false;
		Collider col = singleInstance.GetComponentInChildren<Collider>();
			if(col!=null){
				_addMeshCollider = true;
			}
		
		// shadows and stuff
		bool _castShadow =false;
		bool _receiveShadow =false;
		Renderer rendo= singleInstance.GetComponentInChildren<Renderer>();
		if(rendo!=null){
			_castShadow= rendo.castShadows;
			_receiveShadow=rendo.receiveShadows;
		};

		
        int numOfVertices = filter.sharedMesh.vertexCount;
        int howManyOfThis = Mathf.FloorToInt( _maxVertexPerMesh/numOfVertices);
		

		EvilCombineChildren _child = new EvilCombineChildren();	
        GameObject _nuWeirdSon = new GameObject( _prefab+"(father0)");
        _nuWeirdSon.transform.parent= _father; 

        int howManyTotal = _positions.Count;
        int myIdx = 0;
        int mySonIdx = 0;
  		int lastSon =0;
		
		if(howManyOfThis<=0){
			Object.Destroy(_nuWeirdSon);
			Object.Destroy(singleInstance);
			return;
		}
		
        while(mySonIdx < howManyTotal){
            myIdx = myIdx + howManyOfThis;
            myIdx = Mathf.Clamp(myIdx, 0, howManyTotal);
            _child.Combine(_nuWeirdSon, filter, _positions, _scales, _rotations, _generateTriangleStrips  , _castShadow ,  _receiveShadow ,  _addMeshCollider, mySonIdx, myIdx , _levelForceAllColliders );
            mySonIdx = myIdx;
            myIdx = mySonIdx;
			
            if(mySonIdx < howManyTotal){
                _nuWeirdSon = new GameObject( _prefab + "(father" +(lastSon + 1)+ ")");
                _nuWeirdSon.transform.parent= _father; 
            }
            lastSon++;
        }
		
		Object.Destroy(singleInstance);
	} // end of function  EvilCombine
	
	
	// _from in _to si riferiscono alla lista popsitions
	void Combine( GameObject _father , MeshFilter _meshFilter,  List<Vector3> _positions, List<Vector3> _scales, List<Quaternion> _rotations , bool _generateTriangleStrips,  bool _castShadow,  bool _receiveShadow,  bool _addMeshCollider , int _from , int _to , int _levelForceAllColliders  )
    { 
        Hashtable materialToMesh = new Hashtable();	
		
		// a materiale , array di mesh
		
		Renderer rend = _meshFilter.renderer;
        Material[] materials = rend.sharedMaterials;
		
        MeshCombineUtility.MeshInstance thingCombine = new MeshCombineUtility.MeshInstance ();		
        thingCombine.mesh = _meshFilter.sharedMesh;
		
        Matrix4x4 myTransCombine = new Matrix4x4();
		
        for( int _mesher =_from; _mesher<_to; _mesher++){
            myTransCombine.SetTRS(_positions[_mesher], NormalizeQuaternion(_rotations[_mesher]), _scales[_mesher]);
            thingCombine.transformMtx = myTransCombine;
						
            for (int materialIndex = 0; materialIndex < materials.Length ;materialIndex ++)
            {
                thingCombine.subMeshIndex = System.Math.Min(materialIndex, thingCombine.mesh.subMeshCount - 1);
                ArrayList combinees = (ArrayList)materialToMesh[materials[materialIndex]];
                if (combinees != null)
                    combinees.Add(thingCombine);
                else
                {
                    combinees = new ArrayList();
                    combinees.Add(thingCombine);
                    materialToMesh.Add(materials[materialIndex], combinees);
                }
            }

		
        }
		
        // Add Components to father
        if( _father.GetComponent(typeof(MeshFilter)) == null) 
            _father.AddComponent(typeof(MeshFilter));		
		
        if(_father.GetComponent("MeshRenderer") == null)
            _father.AddComponent("MeshRenderer");		
		
		
        MeshFilter filterFather = (MeshFilter)_father.GetComponent(typeof(MeshFilter));
		
        foreach( DictionaryEntry DE in materialToMesh)
        {
            ArrayList myMeshesWithSameMaterial = (ArrayList)DE.Value;
			
            MeshCombineUtility.MeshInstance[] combines = (MeshCombineUtility.MeshInstance[])myMeshesWithSameMaterial.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
            //combine all meshes with same material to a single mesh
            if (materialToMesh.Count == 1)
            {
				// Only one material used, no need to create children to hold more meshes
				
#if UNITY_EDITOR
                if(Application.isPlaying)
                {
                    filterFather.mesh = MeshCombineUtility.Combine(combines, _generateTriangleStrips );
                }
                else
                {
                    filterFather.sharedMesh = MeshCombineUtility.Combine(combines, _generateTriangleStrips );
                }
#else
				filterFather.mesh = MeshCombineUtility.Combine(combines, _generateTriangleStrips );
#endif
				
                _father.renderer.material = (Material)DE.Key;
            }
            else
            {
				// we have multiple materials, create child objects for each material so they can be drawn together
				// using different materials
				
                GameObject go = new GameObject("Combined mesh");
                go.transform.parent = _father.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)DE.Key;
                MeshFilter filterChildren  = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				
#if UNITY_EDITOR	
					
                if(Application.isPlaying)
                {
                    filterChildren.mesh = MeshCombineUtility.Combine(combines, _generateTriangleStrips );
                }
                else
                {
                    filterChildren.sharedMesh = MeshCombineUtility.Combine(combines, _generateTriangleStrips );
                }
				
#else
				filterChildren.mesh = MeshCombineUtility.Combine(combines, _generateTriangleStrips );
#endif
				
                go.renderer.castShadows = _castShadow;
                go.renderer.receiveShadows = _receiveShadow;
				
				
            }		
        }
		
        _father.renderer.enabled = true;

        if(_levelForceAllColliders ==0 || _levelForceAllColliders==2){ // se NON sono >=prima metà galassia
            if(_addMeshCollider || _levelForceAllColliders==2){ // se __prima__ aveva mesh collider
                _father.AddComponent<MeshCollider>();
            }
        }
  	
        _father.renderer.castShadows = _castShadow;
        _father.renderer.receiveShadows = _receiveShadow;	
    }

 public Quaternion NormalizeQuaternion(Quaternion q)
{
  float sum = 0;
  for (int i = 0; i < 4; ++i)
    sum += q[i]*q[i];
  float magnitudeInverse = 1 / Mathf.Sqrt(sum);
  
  for (int i = 0; i < 4; ++i)
    q[i] *= magnitudeInverse;
	
  return q;
}

	
} // end of class EvilCombineChildren
