/*
 * Wraps a 3D GameObject as a zero-sized, non-clickable UI component. create sets the vertical
 * offset before calling setModel, which reads that offset when parenting the model. setModel can
 * later swap in another model, destroying the previous one.
 */
using UnityEngine;

public class TalriNo3DModel : TalriNoComponent { 
	public GameObject gmo;
	protected float zdisplacement;
	public GameObject objectModel;
	
	public static TalriNo3DModel create(string name, GameObject obj, int x, int y, float zdisplacement) {
		return create (name, obj, x, y, zdisplacement, null, Align.Top, Align.Left);
	}
	
	public static TalriNo3DModel create(string name, GameObject obj, int x, int y, float zdisplacement, TalriNoComponent parentComponent) {
		return create (name, obj, x, y, zdisplacement, parentComponent, Align.Top, Align.Left);
	}
	
	public static TalriNo3DModel create(string name, GameObject obj, int x, int y, float _zdisplacement, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign) {
		TalriNo talrino = TalriNo.instance ();
		GameObject parent = new GameObject();
		TalriNo3DModel c = parent.AddComponent("TalriNo3DModel") as TalriNo3DModel;
		c.zdisplacement=_zdisplacement;
		c.setName(name);
		c.attachTransform = c.transform;
		c.register(parentComponent);
		
		c.InitGui(x,y,0,0,verticalAlign,horizontalAlign);
		c.talrino = talrino;
		c.gatherClicks=false;
		c.setModel(obj);
		c.attachTransform.Rotate(0,0,0);
		
		return c;
	}
	
	/// <summary>
	/// Reparents the given object under this transform at local (0, zdisplacement, 0), so the
	/// offset runs along local Y. Any earlier model is passed to Destroy first.
	/// </summary>
	public void setModel(GameObject model) {
		if(gmo != null) {
			Destroy(gmo);
		}
		gmo = model;
		gmo.transform.parent = transform;
		gmo.transform.localPosition = new Vector3 (0, zdisplacement, 0);
		objectModel = gmo;
		refresh ();
	}
	
	// Use this for initialization
	void Start  () {
	}
	
	public override void onUpdate () {
	}
	
	public override void onComponentChange () {
	}
}
