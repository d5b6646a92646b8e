/*
 * Caches game definitions loaded from XML text assets under Unity's Resources, with one dictionary
 * per kind, behind one shared instance reached through Self. Building the instance registers it.
 * When SyderRetroGame.PRELOAD_DEFS is true, it also fills the caches from whole Defs folders
 * through PreloadText and the Preload_* methods. Otherwise each Get*Def method loads a file on its
 * first request and keeps it. Most kinds are keyed by the trimmed, lower-cased file name, so
 * preloaded and lazily loaded entries share one cache. Levels are keyed by their full path, which
 * includes the level folder.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using SyderThings;

namespace SyderRetro
{
	[XmlRoot]
	public class SyderRetroDef
	{
		/// <summary>
		/// Filled on the first read of Config and then kept; nothing here reloads it.
		/// </summary>
		protected SyderRetroConfig _config;

		protected XMLLoader xmlLoader = new XMLLoader();

		public SyderRetroDef() :base()
		{
			// _instance is set before Preload runs, so any read of Self during preloading finds
			// this object instead of starting a second construction. Each construction replaces
			// the shared instance.
			_instance = this;

			this.Preload();
		}

		private static SyderRetroDef _instance = null;
		/// <summary>
		/// Builds the instance lazily on the first read. The constructor assigns _instance itself,
		/// so the assignment here stores the same object.
		/// </summary>
		public static SyderRetroDef Self
		{
			get{
				if (_instance == null){
					_instance = new SyderRetroDef();
				}
				return _instance;
			}
		}
		
		/// <summary>
		/// Parses Defs/definitions only on the first read. Later reads return the same object, so
		/// any edit to it is seen by every caller.
		/// </summary>
		public SyderRetroConfig Config{
			get
			{
				if ( _config == null )
				{
					_config = xmlLoader.Load<SyderRetroConfig>("Defs/definitions");
				}
				return _config;
			}
		}

		public void Preload()
		{
            // With the flag off, nothing is cached here and each kind loads on demand. Ships are
            // loaded and initialized before waves in this sequence. Achievements and levels have
            // no preload step.
            if (SyderRetroGame.PRELOAD_DEFS)
            {
                Preload_Bullet(this.PreloadText("Defs/Bullets"));
                Preload_Weapon(this.PreloadText("Defs/Weapons"));
                Preload_Ship(this.PreloadText("Defs/Ships"));
                Preload_Wave(this.PreloadText("Defs/Waves"));
                Preload_PowerUp(this.PreloadText("Defs/PowerUps"));
                Preload_Shield(this.PreloadText("Defs/Shields"));
                Preload_Intros(this.PreloadText("Defs/Intros"));
            }
		}

		public void Preload_Bullet ( List<XMLTextAsset> xtas ) 
		{
			// The indexer is used rather than Add, so a later asset with the same lower-cased name
			// overwrites the earlier entry instead of throwing. The other Preload_* methods behave
			// the same way.
			foreach( XMLTextAsset xta in xtas )
			{
				_bulletsByID[ xta.key ] = xmlLoader.LoadFromString<BulletDef>( xta.xmlString );
			}
		}


		public void Preload_Weapon ( List<XMLTextAsset> xtas ) 
		{
			foreach( XMLTextAsset xta in xtas )
			{
				_weaponsByID[ xta.key ] = xmlLoader.LoadFromString<WeaponDef>( xta.xmlString );
			}
		}


		public void Preload_Ship ( List<XMLTextAsset> xtas ) 
		{
			foreach( XMLTextAsset xta in xtas )
			{
				_shipsByID[ xta.key ] = xmlLoader.LoadFromString<GenericShipDef>( xta.xmlString );
				// Initialize runs on the stored ship, so preloaded ships match those from
				// GetShipDef, which also initializes before caching.
				_shipsByID[ xta.key ].Initialize();
			}
		}
		
		public void Preload_Wave ( List<XMLTextAsset> xtas ) 
		{
			foreach( XMLTextAsset xta in xtas )
			{
				_wavesByID[ xta.key ] = xmlLoader.LoadFromString<WaveDef>( xta.xmlString );
				_wavesByID[ xta.key ].Initialize();
			}
		}


		public void Preload_PowerUp ( List<XMLTextAsset> xtas ) 
		{
			foreach( XMLTextAsset xta in xtas )
			{
				_powerUpsByID[ xta.key ] = xmlLoader.LoadFromString<PowerUpDef>( xta.xmlString );
			}
		}
		

		public void Preload_Shield ( List<XMLTextAsset> xtas ) 
		{
			foreach( XMLTextAsset xta in xtas )
			{
				_shieldsByID[ xta.key ] = xmlLoader.LoadFromString<ShieldDef>( xta.xmlString );
			}
		}


		public void Preload_Intros ( List<XMLTextAsset> xtas ) 
		{
			foreach( XMLTextAsset xta in xtas )
			{
				_introsByID[ xta.key ] = xmlLoader.LoadFromString<IntroDef>( xta.xmlString );
			}
		}
		

		public List<XMLTextAsset> PreloadText ( string path )
		{
			// An empty or missing folder yields an empty list, and the Preload_* loop then does
			// nothing.
			UnityEngine.Object[] textAssetsArray = Resources.LoadAll( path, typeof(TextAsset) );
			List<XMLTextAsset> textsAssets = new List<XMLTextAsset>();
			foreach ( object taobj in textAssetsArray )
			{
				TextAsset ta = (TextAsset)taobj;
				// The key is the asset name lower-cased: asset Laser gives laser. That matches the
				// key GetWeaponDef(" Laser ") builds, so the call hits the cache instead of
				// reloading.
				XMLTextAsset xta = new XMLTextAsset(ta.name.ToLower(), path, ta.text);
				textsAssets.Add( xta );
			}
			
			return textsAssets;
		}



		/// <summary>
		/// Keyed by the trimmed, lower-cased file name; each value is whatever the loader returned
		/// for that name.
		/// </summary>
		protected Dictionary<string, WeaponDef> _weaponsByID = new Dictionary<string, WeaponDef>();
		public WeaponDef GetWeaponDef(string weaponDefFile)
		{
			string weaponDefKey = weaponDefFile.Trim().ToLower();
			if ( !_weaponsByID.ContainsKey( weaponDefKey ) )
			{
				// The cache key is normalized, but the load path keeps the name as passed. "
				// Laser" and "laser" therefore share one entry, and the first call decides which
				// path is read. The other Get*Def methods follow the same pattern.
				WeaponDef weaponDef = xmlLoader.Load<WeaponDef> ( "Defs/Weapons/" + weaponDefFile );
				_weaponsByID[ weaponDefKey ] = weaponDef;
			}
			
			return _weaponsByID[ weaponDefKey ];
			
		}

		protected Dictionary<string, BulletDef> _bulletsByID = new Dictionary<string, BulletDef>();
		
		public BulletDef GetBulletDef(string bulletDefFile)
		{
			string bulletDefKey = bulletDefFile.Trim().ToLower();
			if ( !_bulletsByID.ContainsKey( bulletDefKey ) )
			{
				BulletDef bulletDef = xmlLoader.Load<BulletDef> ( "Defs/Bullets/" + bulletDefFile );
				_bulletsByID[ bulletDefKey ] = bulletDef;
			}
			
			return _bulletsByID[ bulletDefKey ];
			
		}

		protected Dictionary<string, GenericShipDef> _shipsByID = new Dictionary<string, GenericShipDef>();

		public GenericShipDef GetShipDef(string shipDefFile)
		{
			string shipDefKey = shipDefFile.Trim().ToLower();
			if ( !_shipsByID.ContainsKey( shipDefKey ) )
			{
				GenericShipDef shipDef = xmlLoader.Load<GenericShipDef> ( "Defs/Ships/" + shipDefFile );
				// Initialize runs before the ship is stored. Repeated calls return the cached ship
				// without running Initialize again.
				shipDef.Initialize();
				_shipsByID[ shipDefKey ] = shipDef;
			}
			
			return _shipsByID[ shipDefKey ];
			
		}

		/// <summary>
		/// Keyed by the full resource path, including the level folder, rather than by a normalized
		/// name; only GetLevelDef fills it.
		/// </summary>
		protected Dictionary<string, LevelDef> _levelsByID = new Dictionary<string, LevelDef>();

		protected Dictionary<string, WaveDef> _wavesByID = new Dictionary<string, WaveDef>();
		
		public WaveDef GetWaveDef(string waveDefFile)
		{
			string waveDefKey = waveDefFile.Trim().ToLower();
			if ( !_wavesByID.ContainsKey( waveDefKey ) )
			{
				WaveDef waveDef = xmlLoader.Load<WaveDef> ( "Defs/Waves/" + waveDefFile );
				waveDef.Initialize();
				_wavesByID[ waveDefKey ] = waveDef;
			}
			
			return _wavesByID[ waveDefKey ];
			
		}

		protected Dictionary<string, PowerUpDef> _powerUpsByID = new Dictionary<string, PowerUpDef>();

		public PowerUpDef GetPowerUpDef(string powerupDefFile)
		{
			string powerupDefKey = powerupDefFile.Trim().ToLower();
			if ( !_powerUpsByID.ContainsKey( powerupDefKey ) )
			{
				PowerUpDef powerupDef = xmlLoader.Load<PowerUpDef> ( "Defs/PowerUps/" + powerupDefFile );
				_powerUpsByID[ powerupDefKey ] = powerupDef;
			}
			
			return _powerUpsByID[ powerupDefKey ];
			
		}

		protected Dictionary<string, ShieldDef> _shieldsByID = new Dictionary<string, ShieldDef>();
		
		public ShieldDef GetShieldDef(string shieldDefFile)
		{
			string shieldDefKey = shieldDefFile.Trim().ToLower();
			if ( !_shieldsByID.ContainsKey( shieldDefKey ) )
			{
				ShieldDef shieldDef = xmlLoader.Load<ShieldDef> ( "Defs/Shields/" + shieldDefFile );
				_shieldsByID[ shieldDefKey ] = shieldDef;
			}
			
			return _shieldsByID[ shieldDefKey ];
			
		}

		protected Dictionary<string, IntroDef> _introsByID = new Dictionary<string, IntroDef>();

		public IntroDef GetIntroDef(string introDefFile)
		{
			// A null or empty name returns a new one-step placeholder intro with a fixed image and
			// message. It is not cached, so each such call builds a fresh one. Checking here also
			// keeps Trim from being called on null.
			if ( System.String.IsNullOrEmpty(introDefFile)){
				IntroDef introDef = new IntroDef();
				introDef.steps = new IntroStep[1];
				introDef.steps[0] = new IntroStep();
				introDef.steps[0].Image = "beenzza";
				introDef.steps[0].Text = "/!\\ Con il nuovo sistema di INTRO nella definizione del livello non serve più l'attributo 'Descriptions' e va sostituito con l'attributo 'Intro' valorizzato con il nome di un file di definizione di un intro (vedi sotto Defs/Intros/)";
				return introDef;
			}

			string introDefKey = introDefFile.Trim().ToLower();
			if ( !_introsByID.ContainsKey( introDefKey ) )
			{
				IntroDef introDef = xmlLoader.Load<IntroDef> ( "Defs/Intros/" + introDefFile );
				_introsByID[ introDefKey ] = introDef;
			}
			
			return _introsByID[ introDefKey ];
			
		}


		protected Dictionary<string, AchievementDef> _achievementsByID = new Dictionary<string, AchievementDef>();

		public AchievementDef GetAchievementDef(string achievementDefFile)
		{
			string achievementDefKey = achievementDefFile.Trim().ToLower();
			if ( !_achievementsByID.ContainsKey( achievementDefKey ) )
			{
				AchievementDef achievementDef = xmlLoader.Load<AchievementDef> ( "Defs/Achievements/" + achievementDefFile );
				_achievementsByID[ achievementDefKey ] = achievementDef;
			}
			
			return _achievementsByID[ achievementDefKey ];
			
		}

		public LevelDef GetLevelDef(string levelDefFile)
		{
			// Example: folder Main and file L1 give Defs/Levels/Main/L1. The name is neither
			// trimmed nor lower-cased, so L1 and l1 become two entries. Changing the folder makes
			// the same file name a new entry.
			string currentLevelDefFile = "Defs/Levels/" + GetLevelFolder()+ "/" + levelDefFile;
			if ( !_levelsByID.ContainsKey( currentLevelDefFile ) )
			{
				LevelDef levelDef = xmlLoader.Load<LevelDef> ( currentLevelDefFile );
				levelDef.Initialize();
				_levelsByID[ currentLevelDefFile ] = levelDef;
			}
			
			return _levelsByID[ currentLevelDefFile ];
		}

		protected Dictionary<string, string> _levelsPlainTextByID = new Dictionary<string, string>();
		
		public string GetLevelPlainTextAsset( string levelDefFile )
		{
			// Caches the raw text under the same path key as GetLevelDef, in a separate
			// dictionary, so text can be read without parsing it. Such text is what GetLevelTitle
			// takes.
			string currentLevelDefFile = "Defs/Levels/" + GetLevelFolder()+ "/" + levelDefFile;
			if ( !_levelsPlainTextByID.ContainsKey( currentLevelDefFile ) )
			{
				string returnedTextAsset = xmlLoader.LoadPlainText ( currentLevelDefFile );
				_levelsPlainTextByID[ currentLevelDefFile ] = returnedTextAsset;
			}
			
			return _levelsPlainTextByID[ currentLevelDefFile ];
		}

		/// <summary>
		/// Keeps level names per folder in insertion order, which decides what GetNextLevelName
		/// returns.
		/// </summary>
		protected Dictionary<string, List<string>> _levelsNameByFolder = new Dictionary<string, List<string>>();

		/// <summary>
		/// Duplicates are ignored, so a name keeps its first position: adding a, b, a leaves [a,
		/// b].
		/// </summary>
		public void AddLevelNameOfFolder( string folderName, string name ){
			if ( !_levelsNameByFolder.ContainsKey(folderName) ){
				_levelsNameByFolder[folderName] = new List<string>();
			}
			if (! _levelsNameByFolder[folderName].Contains(name) ){
				_levelsNameByFolder[folderName].Add(name);
			}
		}

		/// <summary>
		/// With an unknown name, IndexOf gives -1 and this returns the first level; after the last
		/// level, or in a folder with none, there is no next level and this returns null.
		/// </summary>
		public string GetNextLevelName( string folderName, string name ){
						
			// Registers an empty list for an unknown folder, so the lookups below run without
			// throwing.
			if ( !_levelsNameByFolder.ContainsKey(folderName) ){
				_levelsNameByFolder[folderName] = new List<string>();
			}

			int currIndex = _levelsNameByFolder[folderName].IndexOf(name);

			// Example: with [a, b, c], name b gives index 1 and returns c. Name c gives index 2,
			// and 3 >= 3 returns null.
			if ( currIndex + 1 >= _levelsNameByFolder[folderName].Count ){
				return null;
			}
			return _levelsNameByFolder[folderName][currIndex+1];
		}


		protected string _levelFolder;
		/// <summary>
		/// The folder comes from the trimmed text of the Defs/Levels/LevelFolder asset, read once.
		/// A value set through SetLevelFolder wins. Setting null or empty makes the next call read
		/// the asset again.
		/// </summary>
		public string GetLevelFolder(){
			if (string.IsNullOrEmpty(_levelFolder) ){
				TextAsset ta = Resources.Load("Defs/Levels/LevelFolder") as TextAsset;
				_levelFolder = ta.text.Trim();
			}
			return _levelFolder;
		}

		/// <summary>
		/// Changes the path used by later level lookups; levels already cached keep their old path
		/// keys.
		/// </summary>
		public void SetLevelFolder( string levelFolder ){
			this._levelFolder = levelFolder;
		}

		/// <summary>
		/// Scans raw level text for the first Title=" and returns the characters up to the next
		/// quote: &lt;Level Title="Moon"&gt; gives Moon. The search is plain text, so an earlier
		/// SubTitle=" would match first.
		/// </summary>
		public string GetLevelTitle( string levelTextAssetString, string defaultTitle = null){
			string tmpString = levelTextAssetString;
			if (tmpString != null){
				string startTitleAttgr = "Title=\"";
				int firstTitleOccIndex = tmpString.IndexOf(startTitleAttgr);
				// A match at index 0, no match, null text or an empty title all fall through to
				// defaultTitle.
				if (firstTitleOccIndex > 0 ){
					firstTitleOccIndex = firstTitleOccIndex + startTitleAttgr.Length;
					tmpString = tmpString.Substring(firstTitleOccIndex);
					int lastTitleOccIndex = tmpString.IndexOf("\"");
					if ( lastTitleOccIndex > 0){
						return tmpString.Substring(0, lastTitleOccIndex);
					}
				}
			}
			
			return defaultTitle;
		}
	}

	/// <summary>
	/// Carries one text asset from PreloadText to a Preload_* method: key is the lower-cased asset
	/// name, path is the folder searched, and xmlString is the asset's text.
	/// </summary>
	public class XMLTextAsset {
		public string key;
		public string path;
		public string xmlString;
		
		public XMLTextAsset( string key_, string path_, string xmlString_ ){
			this.key = key_;
			this.path = path_;
			this.xmlString = xmlString_;
		}
	}
}
