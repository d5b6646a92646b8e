/*
 * 2D counterpart of GUI3DTextPrefab that wraps a GUIText loaded by prefab name, using the same
 * static handoff of the name into CreateMyGameObject. CreateTextPrefab applies only non-zero
 * transform values, sets the text, and puts both the object and any given parent on the GUI layer.
 * Unlike the TextMesh version, text changes have no border clones to update.
 */
using UnityEngine;
using SyderRetro;
using telvaTro.GUI3D;

namespace telvaTro.GUI3D
{
public class GUI3DTextPrefab2D:GUI3DGadget
{
	public GUIText guiText;
	protected static string _textPrefaName = "DefaultTextCenter";

	public static GUI3DTextPrefab2D CreateTextPrefab(string name, string textPrefabName, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent, string textValue)
	{
		_textPrefaName = textPrefabName;

		GUI3DTextPrefab2D prefab = new GUI3DTextPrefab2D(textPrefabName);
		prefab.GameObject.name = name;
		prefab.Parent = parent;
		
		if(localPosition!=Vector3.zero)
			prefab.Position = localPosition;
		
		if(localRotation!=Vector3.zero)		
			prefab.Rotation = Quaternion.Euler(localRotation);
		
		if(localScale!=Vector3.zero)		
			prefab.Scale = localScale;

		prefab.text = textValue;

		prefab.GameObject.layer = LayerMask.NameToLayer("GUI");

		if(parent != null)
			parent.GameObject.layer = LayerMask.NameToLayer("GUI");

		return prefab;
	}


		public string text
		{
			get 
			{
				return guiText.text;
			}

			set
			{
				guiText.text = value;
			}
		}

		public GUI3DTextPrefab2D(string textPrefabName)
		{
			if(_gameObject!=null)
			{
				GameObject.Destroy(_gameObject);
			} 

			_textPrefaName = textPrefabName;

			CreateMyGameObject();
			 
		} 

		public override void Set2DRect(Rect rect)
		{
			base.Set2DRect(rect);
		}

		protected override void CreateMyGameObject()
		{
			_gameObject = ResourcesManager.Self.LoatTextMesh(_textPrefaName);
			// Expects the loaded prefab to carry a GUIText; the text property reads and writes
			// that component.
			guiText = _gameObject.GetComponent<GUIText>();
		}

		public virtual void Initialize()
		{
		}

		public virtual void Update()
		{
		}

}

}
