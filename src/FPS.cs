using UnityEngine;

/// <summary>
/// Counts frames per second; the text updates about once a second.
/// </summary>
public class FPS : MonoBehaviour {
	
	public GUIText gt;
	private float elapsed = 0f;
	
	private float fps = 0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		fps ++;
		elapsed += Time.deltaTime;
		if (elapsed > 1f)
		{
			// Resetting to zero drops the time past one second, so readings run slightly high.
			elapsed = 0;
				if(gt != null)
				{
					gt.text = fps.ToString();
				}
			fps = 0;
		}
	}
}
