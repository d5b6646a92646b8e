using System.Collections.Generic;
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// The level in the world: its prefab under the scene container, its chunks one after the other from x 0
	/// (each watched by a ChunkColliderScript), and the game area they cover.
	/// </summary>
	public class LevelView : ISyderRetroView
	{
		/// <summary>
		/// The last level view made; kept after it is destroyed, for the objects that go with it at the end of the
		/// frame.
		/// </summary>
		public static LevelView current;
		
		public LevelLogic logic;
		public Dictionary<string, ChunkView> chunks = new Dictionary<string, ChunkView>();
		/// <summary>
		/// The play field: x is world x, y is world z.
		/// </summary>
		public Rect gameArea;
		/// <summary>
		/// How far right of the camera the screen's edge lies on the ships' plane: where waves come in.
		/// </summary>
		public float RightEdgeX = 40;
		public List<GameObject> _objectsToDestroy = new List<GameObject>();
		
		protected GameObject _levelGameObject;
		protected GameObject _chunksObject;
		protected List<RailView> _rails = new List<RailView>();
		
		public static LevelView CreateFromLogic(LevelLogic levelLogic)
		{
			LevelView view = new LevelView();
			view.logic = levelLogic;
			current = view;
			view.Build();
			return view;
		}
		
		protected void Build()
		{
			LevelDef def = logic.levelDef;
			_levelGameObject = ResourcesManager.Self.LoadViewLevelPreafab(def.PrefabName);
			if(_levelGameObject != null)
			{
				_levelGameObject.transform.parent = GameSceneView.container;
			}
			_chunksObject = new GameObject("Chunks");
			_chunksObject.transform.parent = GameSceneView.container;
			float x = 0;
			float depth = 0;
			foreach(ChunkDef chunkDef in def.chunks ?? new ChunkDef[0])
			{
				ChunkView chunk = new ChunkView(chunkDef, new Vector3(x, 0, 0));
				chunks[chunkDef.ID] = chunk;
				GameObject watcher = new GameObject("Chunk_" + chunkDef.ID);
				watcher.transform.parent = _chunksObject.transform;
				watcher.transform.position = chunk.position;
				watcher.AddComponent<ChunkColliderScript>().chunkView = chunk;
				x += chunkDef.Width;
				depth = Mathf.Max(depth, chunkDef.Depth);
			}
			gameArea = new Rect(0, -depth / 2, x, depth);
			BuildRails();
			PlacePlayer(def);
			UpdateRightEdge();
		}
		
		/// <summary>
		/// One rail for each ID among the markers under the prefab's "Rails" object, each marker named
		/// "ID_index[_flag...]" (flags f, s, e, r).
		/// </summary>
		protected void BuildRails()
		{
			Transform markers = _levelGameObject != null ? _levelGameObject.transform.Find("Rails") : null;
			if(markers == null)
			{
				return;
			}
			Dictionary<string, RailView> rails = new Dictionary<string, RailView>();
			for(int i = 0; i < markers.childCount; i++)
			{
				Transform marker = markers.GetChild(i);
				string[] infos = marker.name.Split('_');
				if(!rails.ContainsKey(infos[0]))
				{
					rails[infos[0]] = RailView.Create(infos[0]);
					_rails.Add(rails[infos[0]]);
				}
				rails[infos[0]].AddNode(RailViewNode.Create(marker, infos));
			}
			foreach(RailView rail in _rails)
			{
				rail.InitializeNodeGraph();
			}
		}
		
		/// <summary>
		/// The player starts in the level's FirstChunk, else in its chunk number StartChunk.
		/// </summary>
		protected void PlacePlayer(LevelDef def)
		{
			if(def.chunks == null || def.chunks.Length == 0)
			{
				return;
			}
			string chunkID = !string.IsNullOrEmpty(def.FirstChunk) ? def.FirstChunk : def.chunks[Mathf.Clamp(def.startChunk, 0, def.chunks.Length - 1)].ID;
			startPosition = GetChunkPositionByID(chunkID) + new Vector3(10, 0, 0);
		}
		
		/// <summary>
		/// Where the player's ship is put when its view is made.
		/// </summary>
		public Vector3 startPosition = Vector3.zero;
		
		public Vector3 GetChunkPositionByID(string chunkID)
		{
			ChunkView chunk;
			if(chunkID != null && chunks.TryGetValue(chunkID, out chunk))
			{
				return chunk.position;
			}
			Trace.LogError("no chunk " + chunkID + " in level " + logic.levelDef.ID);
			return Vector3.zero;
		}
		
		public List<GenericViewShip> GetAllEnemyViewShips()
		{
			List<GenericViewShip> ships = new List<GenericViewShip>();
			foreach(WaveLogic wave in logic.waves)
			{
				if(wave.view != null)
				{
					ships.AddRange(wave.view.shipViews);
				}
			}
			return ships;
		}
		
		public void ShowDialogue(string introDefFile)
		{
			DialogueView.CreateFromFile(introDefFile);
		}
		
		/// <summary>
		/// The screen's right edge on the plane y 0, as far from the camera as the camera sees it.
		/// </summary>
		protected void UpdateRightEdge()
		{
			Camera camera = Camera.main;
			if(camera == null)
			{
				return;
			}
			Ray ray = camera.ScreenPointToRay(new Vector3(Screen.width, Screen.height / 2f, 0));
			if(Mathf.Abs(ray.direction.y) > 0.001f)
			{
				float t = -ray.origin.y / ray.direction.y;
				if(t > 0)
				{
					RightEdgeX = ray.GetPoint(t).x - camera.transform.position.x;
				}
			}
		}
		
		public void Update()
		{
			UpdateRightEdge();
		}
		
		public void Destroy()
		{
			foreach(GameObject o in _objectsToDestroy)
			{
				if(o != null)
				{
					Object.Destroy(o);
				}
			}
			_objectsToDestroy.Clear();
			foreach(RailView rail in _rails)
			{
				ApplicationManager.Stop(rail);
			}
			if(_chunksObject != null)
			{
				Object.Destroy(_chunksObject);
			}
			ResourcesManager.Self.DestroyViewLevelPrefab();
			// What the ships fired goes with the level.
			BulletFactory.Self.ReleaseAllBulletsOfAllTypes();
		}
	}
}
