/*
 * Hides a ship while an effect prefab plays in its place. Start loads and instantiates the prefab
 * at the ship, turns off every renderer and ghosts the ship. Update keeps the copy on the ship,
 * removes it after PrefabTime, and turns the renderers back on after InvisibleTime. It then ends
 * ghost mode and removes itself.
 */
using UnityEngine;
using syder;
using telvaTro.Factories;
using SyderRetro;

public class ShipGfxSpawnPrefab : ShipGfxScript {
	const string PREFAB_NAME = "PrefabName";
	const string PREFAB_TIMEOUT = "PrefabTime";
	const string INVISIBLE_TIMEOUT = "InvisibleTime";

	float elapsed = 0;
	string prefabName;
	float prefabTimeout;
	float invisibleTimeout;
	GameObject toSpawn;
	GameObject inOutPrefab;
	MeshRenderer rnd;
	bool rendSet = false;
	bool prefabSet = false;

	int stepsDone = 0;
	bool firstTime = true;

	// Use this for initialization
	override public void Start() {
		base.Start();

		prefabName = GetParam(PREFAB_NAME, "idle");
		prefabTimeout = (float)System.Convert.ToDouble(GetParam(PREFAB_TIMEOUT, "1"));
		invisibleTimeout = (float)System.Convert.ToDouble(GetParam(INVISIBLE_TIMEOUT, "1"));
		toSpawn = ResourcesManager.Self.LoadPrefab(prefabName);

		if (toSpawn != null)
			toSpawn.transform.localPosition = Vector3.zero;

		// Renderers are switched recursively, so child meshes are hidden too.
		GameObjectFactory.SetGameObjectRendererRecursive(this.gameObject, false);
		shipView.logic.ghostMode = true;
		if (toSpawn != null)
			inOutPrefab = Instantiate(toSpawn, transform.position, transform.rotation) as GameObject;
	}
	
	// Update is called once per frame
	override public void Update() {

		// The first Update counts as time 0, so a zero timeout fires on that frame.
		if (firstTime) {
			elapsed = 0;
		} else {
			elapsed += Time.deltaTime;
		}
		firstTime = false;

		// The copy follows the ship's position and rotation every frame until it is destroyed.
		if (inOutPrefab != null) {
			inOutPrefab.transform.position = transform.position;
			inOutPrefab.transform.rotation = transform.rotation;
		}

		if (elapsed >= prefabTimeout && !prefabSet) {
			Destroy(inOutPrefab);
			prefabSet = true;
			stepsDone++;
		}

		if (elapsed >= invisibleTimeout && !rendSet) {
			GameObjectFactory.SetGameObjectRendererRecursive(this.gameObject, true);

			rendSet = true;
			stepsDone++;
		}

		// stepsDone reaches 2 only after both the prefab and visibility steps have fired once each.
		if (stepsDone == 2) {
			shipView.logic.ghostMode = false;
			Destroy(this);
		}
	}
}
