/*
 * Makes an object pulse in size. Each axis of an offset added to the original scale moves between
 * scaleMin and scaleMax at scaleSpeed units per second and reverses at either bound. The pulsing
 * pauses while the found child renderer is not visible.
 */
using UnityEngine;

public class Wobbler : MonoBehaviour {
	
	//velocita di rotazione
	public Vector3 rotSpeed;
	//minimo MAX
	public Vector3 scaleMin;
	public Vector3 scaleMax;
	//velocita scala, e110quindi nuove max e min sono scaleSpeed size aggiunta alla scala
	public Vector3 scaleSpeed;
	
	protected Vector3 baseScale;
	protected Vector3 actualScale;
	protected Transform myTrans;
	
	protected Renderer myRenderer;
	
	// Use this for initialization
	void Start () {
		
		baseScale = this.transform.localScale;
		actualScale = scaleMin;
		myTrans = this.transform;
		myTrans.localScale = baseScale + actualScale;
	
		// Update reads isVisible from this renderer every frame, so the object or one of its
		// children must carry a Renderer.
		myRenderer = this.transform.GetComponentInChildren<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (myRenderer.isVisible == false)
		{
			return;
		}
		
		// Example: an x offset of 0.9, speed 0.5, max 1 and a 0.4 s frame give 1.1, which clamps
		// to 1 and flips the speed to -0.5, so the following frames shrink.
		actualScale += scaleSpeed * Time.deltaTime;
		
		if (actualScale.x > scaleMax.x)
		{
			actualScale.x = scaleMax.x;
			scaleSpeed.x = -scaleSpeed.x;
		}
		else if (actualScale.x < scaleMin.x)
		{
			actualScale.x = scaleMin.x;
			scaleSpeed.x = -scaleSpeed.x;
		}
		
		if (actualScale.y > scaleMax.y)
		{
			actualScale.y = scaleMax.y;
			scaleSpeed.y = -scaleSpeed.y;
		}
		else if (actualScale.y < scaleMin.y)
		{
			actualScale.y = scaleMin.y;
			scaleSpeed.y = -scaleSpeed.y;
		}
		
		if (actualScale.z > scaleMax.z)
		{
			actualScale.z = scaleMax.z;
			scaleSpeed.z = -scaleSpeed.z;
		}
		else if (actualScale.z < scaleMin.z)
		{
			actualScale.z = scaleMin.z;
			scaleSpeed.z = -scaleSpeed.z;
		}
		
		// The offset is added to the starting scale, not multiplied, so a base of 2 with an offset
		// of 0.5 gives 2.5.
		myTrans.localScale = baseScale + actualScale;
		
	}
}
