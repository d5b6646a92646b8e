using UnityEngine;

/// <summary>
/// Shows PUSH while Q is held, to judge input latency by eye.
/// </summary>
public class DelayTester : MonoBehaviour {

	private GUIText text;
	// Use this for initialization
	
	
	
	void Start () {
		text = gameObject.GetComponent<GUIText>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Q))
		{
			text.text = "PUSH";
		}
		else
		{
			text.text = string.Empty;
		}
	}
}
