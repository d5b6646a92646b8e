using UnityEngine;

public class AutoMoveToScript : MonoBehaviour {
	/// <summary>
	/// Target is an offset, turned into an absolute position at Start.
	/// </summary>
	public Vector3 Target = new Vector3(50, 0, 0);
	public float Speed = 3;
	
	// Use this for initialization
	void Start () {
		Target = gameObject.transform.position + Target;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, Target, Speed*Time.deltaTime);
		// The object eases toward Target. The script is removed within about 2.24 units of it,
		// because the test compares squared distance against 5.
		if((gameObject.transform.position - Target).sqrMagnitude < 5){
			Destroy(this);
		}
	}
}
