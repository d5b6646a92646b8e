/*
 * Runs in edit mode too and holds a serializable position-and-rotation pair.
 */
using UnityEngine;

[ExecuteInEditMode]

public class EasingCameraHelper : MonoBehaviour {
	
	private void FixedUpdate(){
		
	}
	
	[System.Serializable]
	public class myCoords {
		public Vector3 position;
		public Vector3 rotation;
	}
}
