/*
 * One leaderboard row. Player and ship names are stored in the custom-data dictionary under the
 * fixed keys "PLAYERNAME" and "SHIPNAME", so they travel with customData when it is sent or
 * replaced.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderBoardScore 
{
	 public string		table;
	 public int 		points;
	 public int 		rank;
	 
	 protected Dictionary<string,string> _customData = new Dictionary<string, string>();
	
	public static LeaderBoardScore Create(string name, string score, string rank)
	{
		LeaderBoardScore lbScore = new LeaderBoardScore();
		lbScore.playerName = name;
		// int.Parse throws on text that is not an integer, such as "12.5" or an empty string.
		lbScore.points = int.Parse(score);
		lbScore.rank   = int.Parse(rank);
		return lbScore;
	}
	
	public string uniqueID{
		get{
			// Combines the player name with Unity's per-device identifier.
			return playerName + SystemInfo.deviceUniqueIdentifier;
		}
	}
	
	public string playerName{
		get{
			return GetCustomData("PLAYERNAME");
		}
		set{
			SetCustomData("PLAYERNAME",value);
		}
	}
	
	public string shipName{
		get{
			return GetCustomData("SHIPNAME");
		}
		set{
			SetCustomData("SHIPNAME",value);
		}
	}
	
	public Dictionary<string,string> customData{
		get{
			return _customData;
		}
		set{
			_customData = value;
		}
	}
	
	
	protected void SetCustomData(string key, string val){
		_customData[key] = val;
	}

	protected string GetCustomData(string key){
	    // Reading a missing key inserts an empty string, so a getter call can add entries to
	    // customData.
	    if(!_customData.ContainsKey(key)) _customData[key] = string.Empty;
		return _customData[key];
	}
}
