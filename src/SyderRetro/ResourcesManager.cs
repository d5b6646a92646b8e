// Resource management system
//
// This system is a centralized system that preload asset on start if configure to do so in SyderRetroGame.cs.
// The preloading is configurable on a folder-by-folders basis in the Contructor of the class.
// It also manage loading and destroying of currently selected level.
using UnityEngine;

using System.Collections.Generic;

namespace SyderRetro
{
    /// <summary>
    /// Centralized management of Resources.
    /// </summary>
    public class ResourcesManager
    {
        // *********************************************
        // CONSTANT

        public const string ROOT_RESOURCES_SUBFOLDER                                    = "";  // DON'T CHANGE THIS EVER! use same value as in editor!

        /// <summary>
        /// Every subfolder constant ends in a slash because resource paths are built by plain
        /// concatenation. For example, LoadCommonPreafab("Explosion") asks LoadPrefab for
        /// "Prefabs/Common/Explosion", a path relative to a Resources folder.
        /// </summary>
        public const string PREFAB_SUBFOLDER                                            = "Prefabs/"; // change it too in unity folder and re-transform into navigable list if r2d can read it
        public const string VIEWSTATE_PREFAB_SUBFOLDER                                  = "ViewStates/";
        public const string VIEWPLAYERSHIP_PREFAB_SUBFOLDER                             = "ViewPlayerShips/";
        public const string VIEWPLAYERSHIP_PREFAB_SUBFOLDER_FOR_SHIPSELECTOR            = "ViewPlayerShipsForShipSelector/";
        public const string VIEWENEMYSHIP_PREFAB_SUBFOLDER                              = "ViewEnemyShips/";
        public const string VIEWBULLETS_PREFAB_SUBFOLDER                                = "ViewBullets/";
        public const string VIEWPOWERUP_PREFAB_SUBFOLDER                                = "ViewPowerUps/";
        public const string VIEWLEVEL_PREFAB_SUBFOLDER                                  = "ViewLevels/";
        public const string COMMON_PREFAB_SUBFOLDER                                     = "Common/";
        public const string TEXT_PREFAB_SUBFOLDER                                       = "Text/";

        public const string TEXTURE_SUBFOLDER                                           = "Textures/";  // change it too in unity folder and re-transform into navigable list if r2d can read it
        public const string GUI_TEXTURE_SUBFOLDER                                       = "GUI/";
        public const string HUD_TEXTURE_SUBFOLDER                                       = "HUD/";
        public const string RAMP_TEXTURE_SUBFOLDER                                      = "Ramps/";
        
        public const string MUSIC_SUBFOLDER                                             = "Musics/";
        public const string SFX_SUBFOLDER                                               = "Sfx/";

        // *********************************************
        // STATIC SINGLETON

        static private ResourcesManager _instance;

        // constructor
        public ResourcesManager()
        {
            // prepopulate _cache dictionnary with all prefabs

            if (SyderRetroGame.PRELOAD_PREFABS)
            {
                // The folder names have no trailing slash because PreloadPrefabs adds "/" itself.
                // A preloaded enemy named "Boss" is cached as "Prefabs/ViewEnemyShips/Boss", the
                // same key LoadViewEnemyShipPreafab builds, so later loads hit the cache. The true
                // flag marks the folders whose prefabs also go through texture preloading.
                PreloadPrefabs("ViewEnemyShips", true);
                PreloadPrefabs("Common", true);
                PreloadPrefabs("Text", false);
                
                PreloadPrefabs("ViewPlayerShipsForShipSelector", false);
                PreloadPrefabs("ViewPlayerShips", false);
                PreloadPrefabs("ViewPowerUps", true);
            }

            // Sound preloading fills the clip cache from the Sfx folder only. Music clips are
            // still loaded on their first request.
            if (SyderRetroGame.PRELOAD_AUDIO)
            {
                PreloadSounds();
            }
        }


        /// <summary>
        /// The instance is created on first access, so the first read of Self pays for all the
        /// preloading in the constructor.
        /// </summary>
        static public ResourcesManager Self
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourcesManager();
                }

                return _instance;
            }
        }


        /// <summary>
        /// This is the single level instance the manager keeps alive. LoadViewLevelPreafab replaces
        /// it and DestroyViewLevelPrefab removes it.
        /// </summary>
        protected GameObject _lastLevelGameObject;
        /// <summary>
        /// Maps a full resource path to the loaded prefab asset, not to an instance. A null value
        /// records a path whose load found nothing.
        /// </summary>
        protected Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        /// <summary>
        /// Holds the name of the last requested level as it was passed in. Comparisons trim it and
        /// lower-case it.
        /// </summary>
        protected string _lastLevelPrefabLoaded = string.Empty;

        // *********************************************
        // BETTER PREFAB LOADING SYSTEM WITH SUBFOLDER CONSTANT

        public GameObject LoadViewStatePrefab(string prefabName)
        {
            return LoadPrefab(PREFAB_SUBFOLDER + VIEWSTATE_PREFAB_SUBFOLDER + prefabName);
        }
        public GameObject LoadViewPlayerShipPreafab(string prefabName)
        {
            return LoadPrefab(PREFAB_SUBFOLDER + VIEWPLAYERSHIP_PREFAB_SUBFOLDER + prefabName);
        }
        public GameObject LoadViewPlayerShipPreafabForShipSelector(string prefabName)
        {
            return LoadPrefab(PREFAB_SUBFOLDER + VIEWPLAYERSHIP_PREFAB_SUBFOLDER_FOR_SHIPSELECTOR + prefabName);
        }
        public GameObject LoadViewEnemyShipPreafab(string prefabName)
        {
            return LoadPrefab(PREFAB_SUBFOLDER + VIEWENEMYSHIP_PREFAB_SUBFOLDER + prefabName);
        }
        public GameObject LoadViewBulletPreafab(string prefabName)
        {
            return LoadPrefab(PREFAB_SUBFOLDER + VIEWBULLETS_PREFAB_SUBFOLDER + prefabName);
        }
        public GameObject LoadViewPowerUpPreafab(string prefabName)
        {
            return LoadPrefab(PREFAB_SUBFOLDER + VIEWPOWERUP_PREFAB_SUBFOLDER + prefabName);
        }
        public GameObject LoadViewLevelPreafab(string prefabName)
        {
            // A request for the level that is already alive returns the same instance instead of
            // loading it again. The match ignores case and surrounding spaces, so after "Level1" a
            // call with " level1 " returns the existing object. Unity's null check also fails once
            // that object has been destroyed, which forces a fresh load.
            if (_lastLevelPrefabLoaded.Trim().ToLower() == prefabName.Trim().ToLower() && _lastLevelGameObject != null)
            {
                return _lastLevelGameObject;
            }

            // The old level is removed before the new one is instantiated because only one level
            // reference is tracked. Overwriting it first would leave the old instance in the scene
            // with nothing pointing to it.
            DestroyViewLevelPrefab();

            _lastLevelPrefabLoaded = prefabName;
            // When the path is missing, LoadPrefab returns null and that null is stored here. The
            // next request for the same name therefore goes back to LoadPrefab, which answers from
            // the cached null.
            _lastLevelGameObject = LoadPrefab(PREFAB_SUBFOLDER + VIEWLEVEL_PREFAB_SUBFOLDER + prefabName);
            return _lastLevelGameObject;
        }
        public void DestroyViewLevelPrefab()
        {
            if (_lastLevelGameObject != null)
            {
                Object.Destroy(_lastLevelGameObject);
            }
            // The field is cleared even when the object was already gone. Object.Destroy above
            // only removes the object at the end of the current frame, but callers see no level
            // straight away.
            _lastLevelGameObject = null;
        }

        public GameObject LoadCommonPreafab(string prefabName)
        {
            return LoadPrefab(PREFAB_SUBFOLDER + COMMON_PREFAB_SUBFOLDER + prefabName);
        }

        public GameObject LoadPrefab(string prefabPath)
        {
            if (prefabPath != null && _cache.ContainsKey(prefabPath))
            {
                // A cached null means an earlier load of this path found nothing, so null is
                // returned without asking Resources again.
                if (_cache[prefabPath] == null)
                {
                    return null;
                }
                // Every call clones the cached asset. Each caller gets and owns a new scene
                // object, and the asset itself is left untouched.
                return (GameObject)Object.Instantiate(_cache[prefabPath]);
            }

            // The null check above only protects the cache branch. A null path reaches
            // Resources.Load and is then used as a dictionary key.
            GameObject newGameObject = (Resources.Load(prefabPath) as GameObject);
            // The result is cached even when it is null, so a missing path is looked up in
            // Resources only once.
            _cache[prefabPath] = newGameObject;
            if (newGameObject == null)
            {
                return null;
            }

            // As on the cache path, the caller receives a clone and never the cached asset.
            return Object.Instantiate(newGameObject) as GameObject;
        }

        // *********************************************
        // BETTER TEXTURES LOADING SYSTEM WITH SUBFOLDER CONSTANT

        public Texture2D LoadGUITexture(string fileName)
        {
            // This class does not cache textures. Each call goes to Resources.Load and yields null
            // when the path is missing or the asset is not a Texture2D.
            return LoadTexture(TEXTURE_SUBFOLDER + GUI_TEXTURE_SUBFOLDER + fileName);
        }

        public Texture2D LoadHUDTexture(string fileName)
        {
            return LoadTexture(TEXTURE_SUBFOLDER + HUD_TEXTURE_SUBFOLDER + fileName);
        }

        public Texture2D LoadRampTexture(string fileName)
        {
            return LoadTexture(TEXTURE_SUBFOLDER + RAMP_TEXTURE_SUBFOLDER + fileName);
        }

        /// <summary>
        /// The name is taken relative to Textures/, so it may carry its own subfolder, such as
        /// "Backgrounds/Sky".
        /// </summary>
        public Texture2D LoadGenericTexture(string fileName)
        {
            return LoadTexture(TEXTURE_SUBFOLDER + fileName);
        }


        public RenderTexture LoadR2Texture(string fileName)
        {
            // Uses the same lookup as LoadGenericTexture but casts to RenderTexture, so a
            // Texture2D at that path gives null here.
            return (Resources.Load(TEXTURE_SUBFOLDER + fileName) as RenderTexture);
        }

        public Texture2D LoadTexture(string texturePath)
        {
            return (Resources.Load(texturePath) as Texture2D);
        }

        // *********************************************
        // BETTER TEXT LOADING SYSTEM WITH SUBFOLDER CONSTANT

        public GameObject LoatTextMesh(string prefabName)
        {
            // Text prefabs skip the prefab cache. Every call loads from Resources and
            // instantiates, and the caller owns the returned instance.
            return Object.Instantiate(Resources.Load(PREFAB_SUBFOLDER + TEXT_PREFAB_SUBFOLDER + prefabName)) as GameObject;
        }

        // *********************************************
        // BETTER AUDIO CLIP LOADING SYSTEM WITH SUBFOLDER CONSTANT

        protected Dictionary<string, AudioClip> _cachedClips = new Dictionary<string, AudioClip>();

        public AudioClip LoadAudioClip(string clipName)
        {
            // Misses are cached too, so a clip that Resources cannot find stays null in the cache
            // and is not looked up again.
            if (!_cachedClips.ContainsKey(clipName))
            {
                _cachedClips[clipName] = Resources.Load(string.Empty + clipName) as AudioClip;
            }

            return _cachedClips[clipName];
        }

        public AudioClip LoadMusic(string musicFileName)
        {
            // Keys are full paths, so LoadMusic("Theme") and a direct
            // LoadAudioClip("Musics/Theme") share one cache entry.
            return LoadAudioClip(MUSIC_SUBFOLDER + musicFileName);
        }

        public AudioClip LoadSound(string sfxFileName)
        {
            return LoadAudioClip(SFX_SUBFOLDER + sfxFileName);
        }


        //preload sounds
        protected void PreloadSounds()
        {
            Object[] allSoundResources = Resources.LoadAll("Sfx", typeof(AudioClip));

            foreach (Object item in allSoundResources)
            {
                AudioClip clipAudio = (AudioClip)item;
                // The key is "Sfx/" plus the clip name, the same string LoadSound produces, so
                // preloaded clips are found without a Resources call.
                _cachedClips[SFX_SUBFOLDER + clipAudio.name] = clipAudio;
            }
        }
          
        // *********************************************
        // PREFAB PRELOADER

        protected void PreloadPrefabs(string prefabFolder, bool hackToPreloadTexture)
        {
            string prefabPath = PREFAB_SUBFOLDER + prefabFolder;
            // Loads every GameObject under the folder as an asset, not as an instance.
            Object[] allPrefabResources = Resources.LoadAll(prefabPath, typeof(GameObject)); 

            foreach (Object item in allPrefabResources)
            {
                // Keys match the ones the typed loaders build. A second asset with the same name
                // overwrites the first entry.
                _cache[prefabPath + "/" + ((GameObject)item).name] = item;

                                    // Texture preloading works on a live object, so a temporary
                                    // clone is handed to PreloadTextureScript and then destroyed.
                                    // Object.Destroy is deferred, so the clone exists until the
                                    // end of the frame. This runs only when the global texture
                                    // flag and this folder's flag are both set.
                                    if (SyderRetroGame.PRELOAD_TEXTURES && hackToPreloadTexture )
                                    {
                                        GameObject iGameObject = (Object.Instantiate(item) as GameObject);
                                        PreloadTextureScript.AddTextureToPreloadFromGameObject(iGameObject);
                                        if (iGameObject != null)
                                        {
                                            Object.Destroy(iGameObject);
                                        }
                                    }

            }
            
        }

    }
}
