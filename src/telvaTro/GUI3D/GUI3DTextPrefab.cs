/*
 * Wraps a TextMesh instantiated from a named prefab. The static _textPrefaName hands the prefab
 * name from CreateTextPrefab and the constructor to CreateMyGameObject, so the last name stored
 * decides what the next object loads. CreateTextPrefab applies only non-zero position, rotation
 * and scale, then sets the text and the GUI layer. MakeBorders adds four dark offset copies of the
 * text as an outline, and the text setter keeps their strings in step until DeleteBorder removes
 * them.
 */
using UnityEngine;
using SyderRetro;

namespace telvaTro.GUI3D
{
	public class GUI3DTextPrefab:GUI3DGadget
	{
		protected static string _textPrefaName = "DefaultTextCenter";
		
		public TextMesh textMesh;

		public static GUI3DTextPrefab CreateTextPrefab(string name, string textPrefabName, Vector3 localPosition, Vector3 localRotation, Vector3 localScale, GUI3DGadget parent, string textValue)
		{
			_textPrefaName = textPrefabName;

			GUI3DTextPrefab prefab = new GUI3DTextPrefab(textPrefabName);
			prefab.GameObject.name = name;
			prefab.Parent = parent;
			
			// A zero vector means the prefab's own value is kept, so a zero position, rotation or
			// scale cannot be set through this method.
			if(localPosition!=Vector3.zero)
				prefab.Position = localPosition;
			
			if(localRotation!=Vector3.zero)		
				prefab.Rotation = Quaternion.Euler(localRotation);
			
			if(localScale!=Vector3.zero)		
				prefab.Scale = localScale;

			prefab.text = textValue;

			prefab.GameObject.layer = LayerMask.NameToLayer("GUI");
			return prefab;
		}

		public string text
		{
			get 
			{
				return textMesh.text;
			}

			set
			{
				textMesh.text = value;
				UpdateBorders();
			}
		}

		public GUI3DTextPrefab(string textPrefabName)
		{
			// Any GameObject already held by this instance is destroyed before the named prefab is
			// loaded.
			if(_gameObject!=null)
			{
				GameObject.Destroy(_gameObject);
			} 

			_textPrefaName = textPrefabName;

			CreateMyGameObject();
			 
		} 

		protected override void CreateMyGameObject()
		{
			_gameObject = ResourcesManager.Self.LoatTextMesh(_textPrefaName);
			textMesh = _gameObject.GetComponent<TextMesh>();
		}

		public virtual void Initialize()
		{
			
		}

		public virtual void Update()
		{
		}

		GameObject[] _borderChilds;

		public void MakeBorders()
		{
			_borderChilds = new GameObject[4];
			// All four clones are made before any of them is parented, so no clone copies an
			// earlier border as a child.
			for (int i = 0; i < 4; i ++)
			{
					GameObject child = Instantiate(GameObject) as GameObject;
					_borderChilds[i]=child;
			}

			for (int i = 0; i < 4; i ++)
			{
					float rad = i * 90 * Mathf.Deg2Rad;
					GameObject child = _borderChilds[i];
					child.transform.parent=this.GameObject.transform;
					// The int cast truncates cos and sin to -1, 0 or 1, so i = 0..3 gives offsets
					// (1.6,0), (0,1.6), (-1.6,0) and (0,-1.6), even though cos 90° is not exactly
					// zero.
					child.transform.localPosition = new Vector3((int)Mathf.Cos(rad)*1.6f,
																(int)Mathf.Sin(rad)*1.6f,
																0);
					child.transform.localRotation = Quaternion.Euler(0,0,0);

					child.renderer.material.shader = Shader.Find("GUI/Custom Text Shader");


					child.renderer.material.SetColor("_Color",new Color(0,0,0,0.75f));
				}
		}

		protected void UpdateBorders()
		{
			if(_borderChilds==null)
				return;
			
			for (int i = 0; i < 4; i ++)
			{
				_borderChilds[i].GetComponent<TextMesh>().text = textMesh.text;
			}
		}

		public void DeleteBorder()
		{
			if(_borderChilds==null)
				return;
			
			for (int i = 0; i < 4; i ++)
			{
					GameObject.Destroy(_borderChilds[i]);
			}
			
			// Cleared so that UpdateBorders stops writing to the destroyed clones.
			_borderChilds = null;
		}

	}



}
