/*
 * Builds a scrolling scenery layer from a text configuration. Start parses the TextAsset into
 * named simple rules, combined rules and one level description, then loadLevel assigns rules to
 * fixed-width chunks along x. myPopulateAllScene rolls positions, rotations and scales for chunks
 * 0 to 99 into per-prefab lists. Start then either instantiates each instance separately or hands
 * the lists to EvilCombineChildren. Level fog, ambient light and camera effect settings go to
 * RenderSettings and the main camera, FixedUpdate reapplies them when the camera or quality
 * changes, and Update shifts the layer each frame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using telvaTro.XMLScript;
public class Xeveler2 : MonoBehaviour {

	/// <summary>
	/// Width in world units of one chunk along x; chunk n covers n*chunkWidth up to
	/// (n+1)*chunkWidth.
	/// </summary>
	public float chunkWidth = 100;
	public TextAsset cfgFile;
	/// <summary>
	/// Scroll factor used by Update: relative to the camera, the layer moves distMUL times as far
	/// as the camera does, so 0 keeps it fixed to the camera and 1 makes it stay put like static
	/// scenery.
	/// </summary>
	public float distMUL;
	/// <summary>
	/// Added to the camera x before scaling, so it moves the layer by -offsetX*distMUL.
	/// </summary>
	public float offsetX =0;
	/// <summary>
	/// Vertex limit per combined mesh, passed straight to EvilCombine.
	/// </summary>
	public int maxVertPerMesh = 5000;
	/// <summary>
	/// Zero leaves Unity's random state alone; any other value reseeds before each chunk so
	/// placement repeats from run to run.
	/// </summary>
	public int seed = 0;
	Transform myTransform;
	
	string cfgString;
	/// <summary>
	/// Parser scratch state shared by all block loops; par keeps its last value between lines.
	/// </summary>
	string currentLine;
	string subcmd;
	string par;
	string currentLevel;
	
	/// <summary>
	/// Simple rules keyed by the upper-case name given after &gt;SIMPLERULE.
	/// </summary>
	Dictionary<string, simpleRuleClass> simpleRules;
	/// <summary>
	/// Combined rule name mapped to its upper-case simple rule names.
	/// </summary>
	Dictionary<string, List<string>> combinedRules;
	levelClass level; //current level
	
	/// <summary>
	/// One list per chunk index, filled by loadLevel; a null entry means nothing spawns in that
	/// chunk.
	/// </summary>
	List<simpleRuleClass>[] levelSimpleRulesPerChunk;
	/// <summary>
	/// Per prefab name, the generated instance transforms as three parallel lists sharing one index
	/// per instance.
	/// </summary>
	Dictionary<string, myParametersPerObj> objectsPerPrefabName;
	/// <summary>
	/// Cache filled while parsing .PREFAB lines so each prefab is loaded once.
	/// </summary>
	Dictionary<string, UnityEngine.Object> prefabsObjsPerName;
	
		float curXPos;
		Transform myCamTransform;
		
		/// <summary>
		/// Used as the layer's z in Update; nothing here changes it from 0.
		/// </summary>
		float currentY = 0;
		
		/// <summary>
		/// Multiplies every .RATE value during parsing, so it must be set before LoadCFG runs.
		/// </summary>
		float globalQuality;
		
	/// <summary>
	/// Expands each level entry into the chunk lists: a name found among combined rules gives its
	/// simple rules, any other name is taken as a single simple rule name. Each resolved rule is
	/// appended to every chunk from ruleStart up to but not including ruleEnd, so FOREST 0,10 fills
	/// chunks 0 to 9, and overlapping ranges stack rules. The argument only sets currentLevel for
	/// logging; the data comes from the parsed &gt;LEVEL block.
	/// </summary>
	public void loadLevel (string _levelName) {
		_levelName = _levelName.Trim().ToUpper();
		for (int i = 0; i < level.combinedRuleNames.Count; i ++) {
			int chunkStart = level.ruleStart[i];
			int chunkEnd = level.ruleEnd[i];
			
			string tempName = level.combinedRuleNames[i].ToUpper().Trim();
			List<string> simpleNames = null;
			combinedRules.TryGetValue(tempName, out simpleNames);
			
			if (simpleNames == null) {
				simpleNames = new List<string>();
				simpleNames.Add(tempName);
			}
			foreach (string rName in simpleNames) {
				simpleRuleClass currentSimpleRule = null;
				simpleRules.TryGetValue(rName, out currentSimpleRule);
				if (currentSimpleRule == null) {
					Trace.Log("SimpleRule " + rName + " not found!");
					continue;
				}
				for (int j = chunkStart; j < chunkEnd; j ++) {
					List<simpleRuleClass> sr = levelSimpleRulesPerChunk[j];
					if (sr == null) {
						sr = new List<simpleRuleClass>();
						levelSimpleRulesPerChunk[j] = sr;
					}
					sr.Add(currentSimpleRule);
				}
			}
		}
		
		// The background is required: if its name fails to load, btemp is null and Instantiate
		// throws. Parenting it under the layer makes it scroll with the layer.
		UnityEngine.Object btemp = Resources.Load(level.backgroundName);
		currentLevel = _levelName;
		GameObject background = Instantiate(btemp) as GameObject;
		background.transform.parent = myTransform;
	
		
		// Kept in a field so FixedUpdate can spawn another copy under a replacement main camera;
		// the addon itself is optional.
		cameraAddonObject = Resources.Load(level.cameraAddOnPrefabName);
		if  (cameraAddonObject != null) {
			GameObject t = Instantiate(cameraAddonObject) as GameObject;
			level.cameraAddOnPrefab = t.transform;
			level.cameraAddOnPrefab.parent = myCamTransform;
		}
	}
	
	/// <summary>
	/// Order matters: globalQuality must exist before LoadCFG scales rates, parsing must finish
	/// before loadLevel reads the rule tables, and the chunk lists must be filled before
	/// myPopulateAllScene reads them.
	/// </summary>
	void Start () {
		DateTime dtStart = System.DateTime.Now;
		
		myCam = Camera.main;
		myCamTransform = myCam.transform;
		
		// Quality levels 0, 1 and 2 scale configured spawn rates to 0.25, 0.5 and 0.75; level 3
		// and above keep full rates.
		int quality = QualitySettings.GetQualityLevel();
		switch (quality) {
		case 0:
			globalQuality = 0.25F;
			break;
		case 1:
			globalQuality = 0.5F;
			break;
		case 2:
			globalQuality = 0.75F;
			break;
		case 3:
		case 4:
		default:
			globalQuality = 1;
			break;
		}
		
		Debug.Log("Xeveler globalQuality=" + globalQuality);
		
		
		myTransform = this.transform;
		simpleRules = new Dictionary<string, simpleRuleClass>();
		combinedRules = new Dictionary<string, List<string>>();
		level = new levelClass();
		level.doNotCombinePrefabs = new List<string>();
		
		// Sized by maxChunkCount, so every >LEVEL range must stay within 0 to 1024.
		levelSimpleRulesPerChunk = new List<simpleRuleClass>[maxChunkCount];
		objectsPerPrefabName = new Dictionary<string, myParametersPerObj>();
		
		myTransform.position = Vector3.zero;
		
		prefabsObjsPerName = new Dictionary<string, UnityEngine.Object>();
		
		LoadCFG();
		// Without a config file nothing was parsed, and Start stops before any level, effects or
		// spawning.
		if (cfgFile == null) return;
		
		//parse the CFG file
		
		//load the level
		//foreach level it might contain several CombinedRule
		//each CombinedRule consists of a list of SimpleRules
		loadLevel(cfgFile.name);
		myCameraSetEffects();

		realDist = myCamTransform.position.x + offsetX;
		fakeDist = realDist * distMUL;
		
		myPopulateAllScene();

		//Now combine all
		
		EvilCombineChildren evilCombine = new EvilCombineChildren();

		//go through all populated objects
		foreach (KeyValuePair<string, myParametersPerObj> entry in objectsPerPrefabName) {
			GameObject go = Resources.Load(entry.Key) as GameObject;
			// The key is the upper-case prefab name from .PREFAB, matched against the upper-case
			// .DONOTCOMBINEPREFAB entries.
			if (level.doNotCombinePrefabs.Contains(entry.Key.ToUpper().Trim()) ) {
				// Each instance is positioned before it is parented, and the layer still sits at
				// the origin here, so its local transform equals the generated values.
				for (int i = 0; i < entry.Value.positions.Count; i  ++) {
					GameObject t = Instantiate(go) as GameObject;
					
					t.transform.position = entry.Value.positions[i];
					t.transform.rotation = entry.Value.rotations[i];
					t.transform.localScale = entry.Value.scales[i];
					
					t.transform.parent = this.transform;
				}
			} else {
				// Otherwise the three parallel lists go to EvilCombine with the vertex limit and
				// the level's collider mode (0 unset, 1 off, 2 on).
				evilCombine.EvilCombine(this.transform, entry.Key, entry.Value.scales, entry.Value.rotations, entry.Value.positions, maxVertPerMesh, false, level.forceAllColliders);
			}
		}
		DateTime dtEnd = System.DateTime.Now;
		TimeSpan diff = dtEnd - dtStart;
		Debug.Log("Xeveler init time for level " + currentLevel + ": " + diff.TotalMilliseconds);
	}
	
	/// <summary>
	/// Runs at start and again from FixedUpdate. It records the quality level so FixedUpdate can
	/// spot a change, and below quality 2 it replaces the level's ambient colour with a fixed mid
	/// grey.
	/// </summary>
	private void myCameraSetEffects () {
		myQuality = QualitySettings.GetQualityLevel();
		if (myQuality < 2) {
			RenderSettings.ambientLight = new Color(0.5F, 0.5F, 0.5F, 1);
		} else {		
			RenderSettings.ambientLight = level.ambientLight;
		}
		
		RenderSettings.fogColor = level.fogColor;
		RenderSettings.fogEndDistance = level.fogEnd;
		RenderSettings.fogStartDistance = level.fogStart;
		// Fog is on only when .SETFOGENABLED parsed to exactly 1.
		RenderSettings.fog = level.fogEnabled == 1;
		
		GlowEffect tempGlow = myCam.GetComponent<GlowEffect>();
		if (tempGlow != null) {
			tempGlow.glowIntensity = level.glow_glowintensity;
			// Iteration counts are stored as floats and truncated here, so 2.9 gives 2.
			tempGlow.blurIterations = (int)level.glow_bluriterations;
			tempGlow.blurSpread = level.glow_blurspread;
		}
		
		// Each effect component is optional; missing ones are skipped.
		BloomAndFlares tempBaF = myCamTransform.GetComponent<BloomAndFlares>();
		if (tempBaF != null) {
			tempBaF.bloomIntensity = level.bloom_intensity;
			tempBaF.bloomBlurIterations = (int)level.bloom_bluriterations;
			tempBaF.sepBlurSpread = level.bloom_blurspread;
			tempBaF.bloomThreshhold = level.bloom_threshold;
			tempBaF.useSrcAlphaAsMask = level.bloom_usealphamask;
		}
		
		ColorCorrectionCurves tempColCur = myCamTransform.GetComponent<ColorCorrectionCurves>();
		if (tempColCur != null) {
			tempColCur.enabled = level.colcor_enabled == 1;
		}
	}
	
	int fixedCounter = 0;
	int myQuality;
	/// <summary>
	/// Resets the global render settings this layer changed to black ambient and fog colour, fog
	/// off and fixed fog distances, not to the values present before Start.
	/// </summary>
	void OnDestroy() {
		RenderSettings.ambientLight = Color.black;
		RenderSettings.fogColor = Color.black;
		RenderSettings.fogEndDistance = 1500;
		RenderSettings.fogStartDistance = 300;
		RenderSettings.fog = false;
	}
	
	Camera myCam;
	UnityEngine.Object cameraAddonObject;
	/// <summary>
	/// Once more than 10 fixed steps have passed, checks every step for a new main camera. The
	/// counter is reset only when a new camera is found, so after the first 10 steps the check runs
	/// on every step. A new camera gets the effects and its own copy of the addon.
	/// </summary>
	void FixedUpdate () {
					fixedCounter ++;
			if (fixedCounter > 10) {
				if (Camera.main != null && Camera.main != myCam) {
					myCam = Camera.main;
					myCamTransform = myCam.transform;
					
					myCameraSetEffects();
					
					//spawn the camera addon for the new camera
					if (cameraAddonObject != null) {
						GameObject t = Instantiate(cameraAddonObject) as GameObject;
						level.cameraAddOnPrefab = t.transform;
						level.cameraAddOnPrefab.parent = myCamTransform;
					}
					
					fixedCounter = 0;
				}
				// A quality change reapplies effects, which also updates myQuality; spawn counts
				// already generated stay as they are.
				if (QualitySettings.GetQualityLevel() != myQuality) {
					myCameraSetEffects();
				}
			}	
	}
	
	/// <summary>
	/// Layer x = cam.x - (cam.x + offsetX) * distMUL. With distMUL 0.5, offsetX 0 and the camera at
	/// 100, fakeDist is 50 and the layer sits at 50, having moved half as far as the camera.
	/// </summary>
	void Update() {
		realDist = myCamTransform.position.x + offsetX;
		fakeDist = realDist * distMUL;
		myTransform.position = new Vector3(-fakeDist + myCamTransform.position.x, 0, currentY);
	}
	

	float realDist;
	float fakeDist;
	
		/// <summary>
		/// Index i of each list describes instance i; myPrecalculateChunk always adds to all three
		/// together.
		/// </summary>
		public class myParametersPerObj {
				public List<Vector3> positions;
				public List<Vector3> scales;
				public List<Quaternion> rotations;
			}
		
	/// <summary>
	/// Truncates toward zero: 250 with width 100 gives chunk 2.
	/// </summary>
	private int myDist2Chunk (float _dist) {
		return (int)((_dist)/chunkWidth);
	}

	/// <summary>
	/// Generates only chunks 0 to 99, whatever ranges the level names. With a seed, chunk i reseeds
	/// to seed*i, so chunk 0 always starts from seed 0 and each chunk's result is independent of
	/// the chunks before it.
	/// </summary>
	private void myPopulateAllScene () {
		myTransform.position = Vector3.zero;
		for (int i = 0; i < 100; i ++) {
			
			if (seed != 0) { //use fixed seed
				UnityEngine.Random.seed = seed * i;
			}
			myPrecalculateChunk(i);
		}
	}
	
	/// <summary>
	/// Rolls instances for each rule assigned to this chunk; a chunk with no rules adds nothing.
	/// </summary>
	private void myPrecalculateChunk (int _chunk) {
		//go through all objects in chunk
		List<simpleRuleClass> levelLayerChunkPopulateRules = levelSimpleRulesPerChunk[_chunk];

		
		float _xMin, _xMax;
		myChunkGetBounds(_chunk, out _xMin, out _xMax);
	
		myTransform.position = Vector3.zero;

		if (levelLayerChunkPopulateRules != null)
		foreach (simpleRuleClass popRule in levelLayerChunkPopulateRules) {
			
			// Rate is drawn fresh per rule and per chunk between the quality-scaled bounds.
			float rate = UnityEngine.Random.Range(popRule.rateMin, popRule.rateMax);
			
			// A fraction below 1 becomes a one-or-nothing roll: maxRate = round(rate*10), at least
			// 1, and the rule fires when Random.Range(0, 10/maxRate) returns 0. Rate 0.3 gives
			// Range(0,3), one chance in 3; 0.05 gives maxRate 1, one in 10; from about 0.55 up,
			// 10/maxRate is 1 and the roll always fires.
			if (rate < 1) { //transform to roll of dice
				int maxRate = Convert.ToInt32(rate * 10);
				if (maxRate < 1) maxRate = 1;
				
				int dice = 10 - UnityEngine.Random.Range(0, 10 / maxRate);
				
				if (dice == 10) {
					rate = 1;
				} else {
					rate = 0;
				}
			}
			
			
			myParametersPerObj tempPPO = null;
			objectsPerPrefabName.TryGetValue(popRule.prefabName, out tempPPO);
			
			// The entry is created even when the roll gives zero instances, so the prefab still
			// reaches Start's loop with empty lists.
			if (tempPPO == null) { 
				tempPPO = new myParametersPerObj();
				tempPPO.positions = new List<Vector3>();
				tempPPO.rotations = new List<Quaternion>();
				tempPPO.scales = new List<Vector3>();
				objectsPerPrefabName.Add(popRule.prefabName, tempPPO);
			}
			
			// Comparing an int to a float rate rounds a fractional rate up: 2.4 places 3
			// instances, 1 places 1, 0 places none.
			for (int i = 0; i < rate; i ++) {
				float scale = UnityEngine.Random.Range(popRule.scaleMin, popRule.scaleMax);
				// x spans the chunk, y comes from the .DEPTH range and z from .ZRANGE; scale is
				// uniform on all axes.
				tempPPO.positions.Add(new Vector3(UnityEngine.Random.Range(_xMin, _xMax), UnityEngine.Random.Range(popRule.hMin, popRule.hMax), UnityEngine.Random.Range(popRule.zrangeMin, popRule.zrangeMax)));
				tempPPO.rotations.Add(Quaternion.Euler(new Vector3(UnityEngine.Random.Range(popRule.rotateXMin, popRule.rotateXMax), UnityEngine.Random.Range(popRule.rotateYMin, popRule.rotateYMax), UnityEngine.Random.Range(popRule.rotateZMin, popRule.rotateZMax))));
				tempPPO.scales.Add(new Vector3(scale, scale, scale));
			}
		}
	}
	
	/// <summary>
	/// Chunk 3 with width 100 gives 300 to 400.
	/// </summary>
	private void myChunkGetBounds (int _chunk, out float xMin, out float xMax) {
		xMin = _chunk * chunkWidth;
		xMax = xMin + chunkWidth;
	}

	//load all CFG
	private void LoadCFG() {
		// A missing asset only logs here; Start checks cfgFile again to stop.
		if (cfgFile == null) {
			Trace.Log("Empty Xeveler CFG file");
			return;
		}
		cfgString = cfgFile.text;
		myParseCFGFile(cfgString);
	}
	
	/// <summary>
	/// One spawn rule; each Min/Max pair is a range sampled uniformly per placed instance, with
	/// rates already scaled by globalQuality.
	/// </summary>
	class simpleRuleClass {
		public string prefabName;
		public float rateMin, rateMax;
		public float hMin, hMax;
		public float scaleMin, scaleMax;
		public float zrangeMin, zrangeMax;
		public float rotateXMin, rotateXMax;
		public float rotateYMin, rotateYMax;
		public float rotateZMin, rotateZMax;
		public Vector4 colorVariation;
		public Vector4 baseColor;
	}
	
	/// <summary>
	/// combinedRuleNames, ruleStart and ruleEnd are parallel lists with one entry per level line,
	/// and ruleEnd is exclusive.
	/// </summary>
	class levelClass {
		public List<string> combinedRuleNames;
		public List<int> ruleStart;
		public List<int> ruleEnd;
		public Transform background;
		public string backgroundName;
		
		//camera addon prefab (dynamically parented
		public Transform cameraAddOnPrefab;
		public string cameraAddOnPrefabName;
		
		public Color ambientLight;
		public float fogEnd;
		public float fogStart;
		public float fogEnabled;
		public Vector4 fogColor;
		
		//prefab modifiers:
		public int forceAllColliders;
		public List<string> doNotCombinePrefabs; //list of prefabs, that should not be combined
		
		//camera
		public float glow_glowintensity;
		public float glow_bluriterations;
		public float glow_blurspread;
		
		public float bloom_intensity;
		public float bloom_bluriterations;
		public float bloom_blurspread;
		
		public float bloom_threshold;
		public float bloom_usealphamask;
		
		//0 = off, 1 = on
		public float colcor_enabled;
	}
	
	/// <summary>
	/// "a,b" gives a, and "a" alone gives a. Numbers are written with a dot, whatever the culture.
	/// </summary>
	private float myGetMin (string _in) {
		float _out = 0; 
		int commaIndex = _in.IndexOf(",");
		// A comma at index 0 fails this test, so ",5" is parsed whole.
		if (commaIndex > 0) {
			_out = ScriptUtils.float_Parse(_in.Substring(0, commaIndex));
		} else {
			_out = ScriptUtils.float_Parse(_in);
		}
		return _out;
	}
	
	/// <summary>
	/// Returns the part after the comma: "2,4" gives 4. With no comma IndexOf is -1, so
	/// Substring(0) parses the whole string and "3" gives 3, matching myGetMin.
	/// </summary>
	private float myGetMax (string _in) {
		float _out = 0; 
		int commaIndex = _in.IndexOf(",");
		if (commaIndex != 0) {
			_out = ScriptUtils.float_Parse(_in.Substring(commaIndex + 1));
		} else {
			_out = ScriptUtils.float_Parse(_in);
		}
		return _out;
	}
	
	/// <summary>
	/// Expects four comma-separated values such as "0.2,0.3,0.4,1"; anything after the third comma
	/// goes into w, and with fewer values the vector stays zero.
	/// </summary>
	private Vector4 myGetVector4 (string _in) {
		Vector4 _out = Vector4.zero;
		int commaIndex1 = _in.IndexOf(",");
		int commaIndex2 = _in.IndexOf(",", commaIndex1 + 1);
		int commaIndex3 = _in.IndexOf(",", commaIndex2 + 1);
		// Requiring every index above 0 also rejects a leading comma.
		if (commaIndex1 > 0 && commaIndex2 > 0 && commaIndex3 > 0) {
			string x = _in.Substring(0, commaIndex1);
			_out.x = ScriptUtils.float_Parse(x);
			string y = _in.Substring(commaIndex1+1, commaIndex2 - commaIndex1-1);
			_out.y = ScriptUtils.float_Parse(y);
			string z = _in.Substring(commaIndex2+1, commaIndex3 - commaIndex2-1);
			_out.z = ScriptUtils.float_Parse(z);
			string w = _in.Substring(commaIndex3+1);
			_out.w = ScriptUtils.float_Parse(w);
		}

		return _out;
	}

	/// <summary>
	/// Loads each name once into the cache; a failed load is logged and not cached, so the same
	/// name is tried again on its next .PREFAB line.
	/// </summary>
	private void myLoadPrefab (string _prefabName) {
		UnityEngine.Object tempPref = null;
		prefabsObjsPerName.TryGetValue(_prefabName, out tempPref);
		
		if (tempPref != null)
			return;

		tempPref = Resources.Load(_prefabName, typeof(GameObject));
		if (tempPref != null) {
			prefabsObjsPerName.Add(_prefabName, tempPref);
		} else {
			Trace.Log("Xeveler: Error loading prefab " + _prefabName);
		}
	}
	
	public const int maxChunkCount = 1024;
	
	/// <summary>
	/// Only a line starting with '&gt;' opens a block; the command word is matched case-sensitively
	/// while its parameter is upper-cased. Each block consumes lines up to the next '&gt;' line or
	/// the end, skipping blanks, then steps counter back one so the caller's i++ lands on that
	/// '&gt;' line: a block at 10 with subcommands through 13 exits with counter 14, returns 13,
	/// and the caller resumes at 14.
	/// </summary>
	private void myParseCommands (ref string[] lines, ref int counter) {
		// Lines are already trimmed, so this also guards the _s[0] access against whitespace-only
		// lines.
		if (lines[counter].Length == 0) return;
		string _s = lines[counter].Trim();
		
		string comp = "";
		string cpar = "";
		if (_s[0] == '>') {
			int spi = _s.IndexOf(" ");
			if (spi > 0) {
				comp = _s.Substring(0,spi);
				_s = _s.Substring(spi).Trim();
				cpar = _s.ToUpper().Trim();
			} else {
				comp = _s;
				cpar = string.Empty;
			}
		}
		
			switch (comp) {
			case ">SIMPLERULE":
			
				simpleRuleClass currentSimpleRule = new simpleRuleClass();
				bool finishSimpleRule = false;
				counter ++;
				while (!finishSimpleRule && counter < lines.Length) {
					currentLine = lines[counter].Trim();
					if (currentLine == string.Empty) {
						counter ++;
						continue;
					}
					if (currentLine[0] == '>') {
						finishSimpleRule = true;
						continue;
					}
					int spaceIndex = currentLine.IndexOf(" ");
					// A subcommand needs a space and a parameter; a bare word is skipped.
					if (spaceIndex >= 0) {
						subcmd = currentLine.Substring(0, spaceIndex).Trim();
						par = currentLine.Substring(spaceIndex).Trim().ToUpper();
						
							switch (subcmd) {
							
							case ".PREFAB":
								currentSimpleRule.prefabName = par;
								myLoadPrefab(par);
								break;
							case ".RATE":
								// .RATE 2,4 at quality level 1 (globalQuality 0.5) stores 1 and 2.
								currentSimpleRule.rateMin = myGetMin(par) * globalQuality;
								currentSimpleRule.rateMax = myGetMax(par) * globalQuality;
								break;
							
								case ".DEPTH":
									currentSimpleRule.hMin = myGetMin(par);
									currentSimpleRule.hMax = myGetMax(par);
									break;
									
								case ".SCALE":
									currentSimpleRule.scaleMin = myGetMin(par);
									currentSimpleRule.scaleMax = myGetMax(par);
									break;
								case ".ZRANGE":
									currentSimpleRule.zrangeMin = myGetMin(par);
									currentSimpleRule.zrangeMax = myGetMax(par);
									break;
								case ".ROTATEX":
									currentSimpleRule.rotateXMin = myGetMin(par);
									currentSimpleRule.rotateXMax = myGetMax(par);
									break;
								case ".ROTATEY":
									currentSimpleRule.rotateYMin = myGetMin(par);
									currentSimpleRule.rotateYMax = myGetMax(par);
									break;
								case ".ROTATEZ":
									currentSimpleRule.rotateZMin = myGetMin(par);
									currentSimpleRule.rotateZMax = myGetMax(par);
									break;
									
								case ".COLORVAR":
									currentSimpleRule.colorVariation = myGetVector4(par);
									break;
								case ".BASECOLOR":
									currentSimpleRule.baseColor = myGetVector4(par);
									break;
								// Copies every range and colour but not the prefab name from a
								// rule defined earlier in the file; lines before it in the block
								// are overwritten and lines after it override it. Copied rates are
								// already scaled, so they are not scaled twice.
								case ".COPYRULE":
									string ruleToCopy = par.Trim().ToUpper();
									simpleRuleClass tempR = null;
									simpleRules.TryGetValue(ruleToCopy, out tempR);
									if (tempR == null) {
										Trace.Log("Xeveler: can't find rule " + ruleToCopy + " to copy");
									} else {
										currentSimpleRule.baseColor = tempR.baseColor;
										currentSimpleRule.colorVariation = tempR.colorVariation;
										currentSimpleRule.hMax = tempR.hMax;
										currentSimpleRule.hMin = tempR.hMin;
										currentSimpleRule.rateMax = tempR.rateMax;
										currentSimpleRule.rateMin = tempR.rateMin;
										currentSimpleRule.rotateXMax = tempR.rotateXMax;
										currentSimpleRule.rotateYMax = tempR.rotateYMax;
										currentSimpleRule.rotateZMax = tempR.rotateZMax;
										currentSimpleRule.rotateXMin = tempR.rotateXMin;
										currentSimpleRule.rotateYMin = tempR.rotateYMin;
										currentSimpleRule.rotateZMin = tempR.rotateZMin;
										currentSimpleRule.scaleMax = tempR.scaleMax;
										currentSimpleRule.scaleMin = tempR.scaleMin;
										currentSimpleRule.zrangeMax = tempR.zrangeMax;
										currentSimpleRule.zrangeMin = tempR.zrangeMin;
									}
									break;
							
								default:
									{}
									break;
							}
					
					}	
					
					counter ++;
				}
				
				// Rule names must be unique: Dictionary.Add throws on a repeated >SIMPLERULE name.
				simpleRules.Add(cpar.ToUpper().Trim(), currentSimpleRule);
				
				counter --;
				break;
			case ">RULE":
				bool finishCombinedRule = false;
				
				counter ++;
				while (!finishCombinedRule && counter < lines.Length) {
					currentLine = lines[counter].Trim();
					if (currentLine == string.Empty) {
						counter ++;
						continue;
					}
					if (currentLine[0] == '>') {
						finishCombinedRule = true;
						continue;
					}
					int spaceIndex = currentLine.IndexOf(" ");
					if (spaceIndex > 0) {
						subcmd = currentLine.Substring(0, spaceIndex).Trim();
						par = currentLine.Substring(spaceIndex).Trim();
						
							switch (subcmd) {
							
								// Names are separated by commas, each trimmed and upper-cased; a
								// second .SIMPLERULES line in the same block repeats the key and
								// throws.
								case ".SIMPLERULES":
									List<string> simpleNames = new List<string>();
									string[] tempSimpleNames = par.Split(',');
									foreach (string n in tempSimpleNames) {
										simpleNames.Add(n.Trim().ToUpper());
									}
									combinedRules.Add(cpar, simpleNames);
									break;
							
								default:
									{}
									break;
							}
					
					}	
					
					counter ++;
				}
				counter --;
				break;
			case ">LEVEL":
				// A later >LEVEL block replaces these three lists but keeps doNotCombinePrefabs
				// and any settings already set.
				level.combinedRuleNames = new List<string>();
				level.ruleStart = new List<int>();
				level.ruleEnd = new List<int>();
				bool finishLevel = false;
				counter ++;
				while (!finishLevel && counter < lines.Length) {
					currentLine = lines[counter].Trim();
					if (currentLine == string.Empty) {
						counter ++;
						continue;
					}
					if (currentLine[0] == '>') {
						finishLevel = true;
						continue;
					}
					int spaceIndex = currentLine.IndexOf(" ");
					if (spaceIndex > 0) {
						subcmd = currentLine.Substring(0, spaceIndex).Trim();
						par = currentLine.Substring(spaceIndex).Trim().ToUpper();
					} else {
						subcmd = currentLine.Trim();
					}
					if (spaceIndex != 0) {
						switch (subcmd) {
								
							case ".BACKGROUND":
								level.backgroundName = par.Trim().ToUpper();
								break;	
							
							case ".CAMERAADDON":
								level.cameraAddOnPrefabName = par.Trim().ToUpper();
								break;
								
							case ".SETAMBIENTLIGHT":
								level.ambientLight = myGetVector4(par);
								break;
							case ".SETFOGEND":
								level.fogEnd = myGetMin(par);
								break;
							case ".SETFOGCOLOR":
								level.fogColor = myGetVector4(par);
								break;
							case ".SETFOGSTART":
								level.fogStart = myGetMin(par);
								break;
							case ".SETFOGENABLED":
								level.fogEnabled = myGetMin(par);
								break;
							case ".DONOTCOMBINEPREFAB":
								level.doNotCombinePrefabs.Add(par);
								break;
							case ".FORCEALLCOLLIDERSON":
								level.forceAllColliders = 2;
								break;
							case ".FORCEALLCOLLIDERSOFF":
								level.forceAllColliders = 1;
								break;
							//Camera effects
							case ".SETGLOW_GLOWINTENSITY":
								level.glow_glowintensity = myGetMin(par);
								break;
							case ".SETGLOW_BLURITERATIONS":
								level.glow_bluriterations = myGetMin(par);
								break;
							case ".SETGLOW_BLURSPREAD":
								level.glow_blurspread = myGetMin(par);
								break;
							case ".SETBLOOM_INTENSITY":
								level.bloom_intensity = myGetMin(par);
								break;
							case ".SETBLOOM_BLURITERATIONS":
								level.bloom_bluriterations = myGetMin(par);
								break;
							
							case ".SETBLOOM_BLURSPREAD":
								level.bloom_blurspread = myGetMin(par);
								break;
							case ".SETBLOOM_THRESHOLD":
								level.bloom_threshold = myGetMin(par);
								break;
							case ".SETBLOOM_USEALPHAMASK":
								level.bloom_usealphamask = myGetMin(par);
								break;
							case ".SETCOLORCORRECTIONENABLED":
								level.colcor_enabled = myGetMin(par);
								break;
							
							default:
								
								// Any other line is a level entry "NAME start,end", such as FOREST
								// 0,10. The name keeps its case here and loadLevel upper-cases it;
								// a comma is required and both numbers must be integers for
								// Convert.ToInt32.
								if (spaceIndex >= 0) {
									string combinedRuleName = currentLine.Substring(0, spaceIndex);
									int commaIndex = currentLine.IndexOf(",");
									string s = currentLine.Substring(spaceIndex+1, commaIndex-spaceIndex-1).Trim();
									int start = Convert.ToInt32(s);
									int end = Convert.ToInt32(currentLine.Substring(commaIndex+1).Trim());
									level.combinedRuleNames.Add(combinedRuleName);
									level.ruleStart.Add(start);
									level.ruleEnd.Add(end);
								}
								break;
						}
					}	
					
					counter ++;
				}
				counter --;
			break;
		}
	}
	
	private void myParseCFGFile (string _cfgString) {
		// Splitting on '\n' and trimming each line also drops the '\r' of CRLF text.
		string[] lines = _cfgString.Split('\n');
		
		for (int i = 0; i < lines.Length; i ++) {
			lines[i] = lines[i].Trim();
		}
		
		for (int i = 0; i < lines.Length; i ++) {
			// The index is passed by ref so each block parser moves it past the lines it consumed.
			myParseCommands (ref lines, ref i);
		}
	}
}
