/*
 * Keeps game options in static fields and PlayerPrefs: resolution, quality level, music and sfx
 * volume, difficulty and player name. loadOptions reads the stored values, falls back to defaults,
 * and applies quality and, if asked, resolution. The list methods also record the index of the
 * current resolution and quality as a side effect. Resolution and quality changes are skipped on
 * the WinOnLive platform, which is detected by a marker object in the scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SyderRetro;

public class OptionsManager {
    /// <summary>
    /// -1 means the current screen size was not found among the filtered resolutions, and only
    /// getAvailableResolutions sets it.
    /// </summary>
    public static int startingRes = -1;
	/// <summary>
	/// getSelectedQualityLevel uses this when no quality is stored, and getAvailableQualities
	/// overwrites it with the live level.
	/// </summary>
	public static int startingQuality = 3;
	
	public static int musicVolume = 5;
	public static int sfxVolume   = 5;
	public static int difficulty  = 1;
	[Obsolete("Da eliminare")]
	
	public static void saveOptions(Resolution res, int quality, int music, int sfx)
	{
		PlayerPrefs.SetInt ("QualityLevel", quality);
		PlayerPrefs.SetInt ("ScreenW", res.width);
		PlayerPrefs.SetInt ("ScreenH", res.height);
		PlayerPrefs.SetInt ("MusicVolume", music);
		PlayerPrefs.SetInt ("SfxVolume", sfx);
		// Difficulty is written from the static field, not from a parameter, so it must be set
		// before this call.
		PlayerPrefs.SetInt ("Difficulty", difficulty);
		musicVolume = music;
		sfxVolume = sfx;
	}
	
	
	public static SyderPlatform getPlatform ()
	{
		if (GameObject.Find ("___build.WINONLIVE") != null)
		{
			return SyderPlatform.WinOnLive;
		}
		else
		{
			return SyderPlatform.NotIdentified;
		}
	}
	
	public static List<Resolution> getAvailableResolutions()
	{
        List<Resolution> finalRes = new List<Resolution>();
		int count = 0;
		
		foreach(Resolution nativeReso in Screen.resolutions)
        {
			// Only modes of at least 1024x720 are kept, and count indexes the filtered list, so
			// startingRes matches positions in the returned list, not in Screen.resolutions.
			if(nativeReso.width >= 1024 && nativeReso.height >= 720)
			{
				
				if(nativeReso.width == Screen.width && nativeReso.height == Screen.height)
				{
					startingRes = count;
				}
				finalRes.Add (nativeReso);
				count++;
			}
            
        }

        return finalRes;
	}
	
	public static List<String> getAvailableQualities()
	{
		List<String> finalQ = new List<string>();
		int count = 0;
		
		foreach(string q in QualitySettings.names)
		{
			if(count == QualitySettings.GetQualityLevel())
			{
				startingQuality = count;
			}
			finalQ.Add (q);
			count++;
		}
		return finalQ;
	}
	
	
	public static void loadOptions(bool changeRes)
	{
		int q = getSelectedQualityLevel();
		
		setQualityLevel (q);
		
		Resolution res = getSelectedResolution();
		
		if (changeRes)
		{
			setResolution (res.width, res.height);
		}
		
		if (PlayerPrefs.HasKey ("MusicVolume"))
		{
			musicVolume = PlayerPrefs.GetInt ("MusicVolume");
		}
		
		if (PlayerPrefs.HasKey ("SfxVolume"))
		{
			sfxVolume = PlayerPrefs.GetInt ("SfxVolume");
			
		}
		
		// Without a stored difficulty the config default applies, while the volumes keep their
		// current static values.
		if (PlayerPrefs.HasKey ("Difficulty"))
		{
			difficulty = PlayerPrefs.GetInt ("Difficulty");
			
		}
		else
		{
			difficulty = SyderRetroDef.Self.Config.DifficultyDefault;
		}
	}
	
	public static void setResolution (int w, int h)
	{
		if (getPlatform() == SyderPlatform.WinOnLive)
		{
			return;
		}
		
		// SetResolution is called only when the size differs, and the switch always goes
		// fullscreen.
		if (w != Screen.width || h != Screen.height)
		{
			Screen.SetResolution (w, h, true);
		}
	}
	
	public static void setQualityLevel (int quality)
	{
		if (getPlatform() == SyderPlatform.WinOnLive)
		{
			return;
		}
		
		// The length check keeps an out-of-range stored level away from QualitySettings, but the
		// shader LOD below is still chosen by the raw value, and anything outside 0 to 4 leaves it
		// unchanged.
		if (quality != QualitySettings.GetQualityLevel () && quality < QualitySettings.names.Length)
		{
			QualitySettings.SetQualityLevel (quality);
		}
		
		switch (quality)
		{
			case 0: //very low
				Shader.globalMaximumLOD = 100;
				break;
				
			case 1: // low
				Shader.globalMaximumLOD = 250;
				break;
				
			case 2: // medium
				Shader.globalMaximumLOD = 300;
				break;
				
			case 3: //high
				Shader.globalMaximumLOD = 500;
				break;
				
			case 4: // very high
				Shader.globalMaximumLOD = 600;
				break;
				
			default: 
				Debug.Log ("Quality setting fucked");
				break;
		}
		
		Debug.Log ("Shader global LOD = " + Shader.globalMaximumLOD);
	}
	
	
	public static Resolution getSelectedResolution()
	{
		Resolution r = new Resolution();
		r.width = 1024;
		r.height = 768;
		
		if (PlayerPrefs.HasKey ("ScreenW"))
		{
			r.width = PlayerPrefs.GetInt ("ScreenW");
			// Height is read only when ScreenW exists, on the basis that saveOptions writes both
			// keys together.
			r.height = PlayerPrefs.GetInt ("ScreenH");
		}
		else
		{
			List<Resolution> availableRes = OptionsManager.getAvailableResolutions();
			
			if (availableRes != null && availableRes.Count > 0)
			{
				// Without a stored size, the first filtered mode in Screen.resolutions order is
				// used, and 1024x768 remains only if no mode qualifies.
				r.width = availableRes[0].width;
				r.height = availableRes[0].height;
			}
		}
		
		return r;
	}
	
	public static int getSelectedQualityLevel()
	{
		int q = startingQuality;
		
		if (PlayerPrefs.HasKey ("QualityLevel"))
		{
			q = PlayerPrefs.GetInt ("QualityLevel");
		}
		
		return q;
	}
	
	
    
	
	public static string getPlayerName()
	{
		return PlayerPrefs.HasKey("PlayerName")? PlayerPrefs.GetString("PlayerName"): string.Empty;
	}
	
	public static void setPlayerName(string name)
	{
		PlayerPrefs.SetString("PlayerName", name);
	}
}
