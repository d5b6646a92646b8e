using System.Collections.Generic;
using UnityEngine;
using SyderRetro;

namespace telvaTro.Factories
{
	/// <summary>
	/// Renderer and material settings applied to an object and all its children.
	/// </summary>
	public static class GameObjectFactory
	{
		public static void getRenderersRecursive(GameObject gameObject, List<Renderer> renderers)
		{
			renderers.AddRange(gameObject.GetComponentsInChildren<Renderer>());
		}
		
		public static void SetGameObjectRendererRecursive(GameObject gameObject, bool enabled)
		{
			foreach(Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
			{
				renderer.enabled = enabled;
			}
		}
		
		public static void SetGameObjectMaterialFloatRecursive(GameObject gameObject, string property, float value)
		{
			foreach(Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
			{
				renderer.material.SetFloat(property, value);
			}
		}
		
		/// <summary>
		/// The tint of the bullet's first renderer; black when it has none.
		/// </summary>
		public static Color GetBulletFirstColor(Bullet bullet)
		{
			Renderer[] renderers = bullet.bulletGameObject.GetComponentsInChildren<Renderer>();
			return renderers.Length > 0 ? renderers[0].material.GetColor("_TintColor") : Color.black;
		}
		
		public static void SetBulletColorRecursive(Bullet bullet, Color color)
		{
			foreach(Renderer renderer in bullet.bulletGameObject.GetComponentsInChildren<Renderer>())
			{
				renderer.material.SetColor("_TintColor", color);
			}
		}
	}
}
