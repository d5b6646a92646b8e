/*
 * AddTextureToPreloadFromGameObject walks an object and all its children. It reads named texture
 * properties from renderer and particle renderer materials into one static queue shared by every
 * instance. Each Update of any instance dequeues at most one texture and sets it as its own
 * renderer's main texture, skipping cubemaps and logging any exception.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreloadTextureScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if( _textureToPreload.Count > 0 ){
			Texture tex = _textureToPreload.Dequeue();
			if( tex != null){
				if(tex is Cubemap){
					// Cubemaps are dequeued and dropped without being assigned.
					return;
				}
				try{
					renderer.material.mainTexture = tex;
				} catch(System.Exception e){
					Debug.LogError(e);
				}
			}
		}
	}
	
	public static Queue<UnityEngine.Texture> _textureToPreload = new Queue<UnityEngine.Texture>();
	public static void AddTextureToPreloadFromGameObject( GameObject go ){
		List<Material> mats = new List<Material>();
		if(go.renderer != null){
			mats.AddRange(new List<Material>(go.renderer.materials));
		}
		if(go.GetComponent<ParticleRenderer>() != null){
			mats.AddRange(new List<Material>(go.GetComponent<ParticleRenderer>().materials));
		}
		if(mats.Count > 0){
			foreach(Material mat in mats){
				PreUseTexture( mat, "_NormalMap");
				PreUseTexture( mat, "_NormalMap");
				PreUseTexture( mat, "_ReflectionSpecular");
				PreUseTexture( mat, "_CubeMap");
				PreUseTexture( mat, "_RimRamp");
				PreUseTexture( mat, "_DetailNormal");
				PreUseTexture( mat, "_Masks");
			}
		}
		// Recursion covers every descendant, so a deep hierarchy enqueues textures from all
		// levels, and the same texture can be queued more than once.
		for( int i=0, max=go.transform.childCount; i<max; i++ ){
			AddTextureToPreloadFromGameObject(go.transform.GetChild(i).gameObject);
		} 
	}
	
	/// <summary>
	/// Skips materials that lack the property and skips null textures, so only non-null textures
	/// reach the queue.
	/// </summary>
	public static void PreUseTexture( UnityEngine.Material mat, string texturePropName ){
		if(!mat.HasProperty(texturePropName)){
			return;
		}
		Texture tex = mat.GetTexture(texturePropName);
		if(tex != null){
			_textureToPreload.Enqueue(tex);
		}
	}
}
