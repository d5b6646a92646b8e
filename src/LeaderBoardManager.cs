/*
 * A lazily created singleton. Its constructor builds a "LeaderBoard" GameObject carrying the
 * Playtomic provider component, and it exposes that provider along with the row count each request
 * asks for.
 */
using UnityEngine;

public class LeaderBoardManager  {

	protected static LeaderBoardManager   _instance = null;
	
	protected GameObject _rootGO;
	protected ILeaderBoardDataProvider _dp;
	
	public  int leaderBoardNRows = 10;

	public LeaderBoardManager()
	{
		_rootGO = new GameObject("LeaderBoard");
		
		_dp = _rootGO.AddComponent<LeaderBoardDataProvider_Playtomic>();
		
	}

	public static LeaderBoardManager Self
	{
		get{
			if(_instance == null) _instance = new LeaderBoardManager();
				return _instance;
		}
	}
	
	public ILeaderBoardDataProvider dataProvider{
		get{
			return _dp;
		}
	}
	
}
