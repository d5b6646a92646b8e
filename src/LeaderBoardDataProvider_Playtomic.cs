/*
 * Adapts the Playtomic leaderboard calls to ILeaderBoardDataProvider as a Unity component, because
 * coroutines need a MonoBehaviour to run on. Save and Load add the given callback to the matching
 * event and start a coroutine. The coroutine waits for the Playtomic request, reads the response
 * by its action name, converts the returned scores into LeaderBoardScore rows and raises the event
 * with a LeaderBoardResponse. Callbacks build up across calls until ClearObsevers drops them all,
 * so each later response also reaches callbacks that earlier calls registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LeaderBoardDataProvider_Playtomic : MonoBehaviour, ILeaderBoardDataProvider {

	public event LBReponseCallback OnSaveScoreResponse;
	public event LBReponseCallback OnListScoreResponse;
	
	public void ObserveOnSaveScoreResponse(LBReponseCallback callback){
    	OnSaveScoreResponse += callback;
    }
    
    public void ObserveOnListScoreResponse(LBReponseCallback callback){
    	OnListScoreResponse += callback;
    }
    
    public void ClearObsevers(){
    	OnSaveScoreResponse = null;
    	OnListScoreResponse = null;
    }
    

    /// <summary>
    /// Returns this so the caller can chain more observers before the coroutine delivers its
    /// result.
    /// </summary>
    public ILeaderBoardDataProvider Save(LeaderBoardScore lbScore, LBReponseCallback defaulCallback){
    	ObserveOnSaveScoreResponse(defaulCallback);
		StartCoroutine(SaveScore(lbScore));
		return this;
	}
	
	
	IEnumerator SaveScore(LeaderBoardScore lbrScore)
	{
		Playtomic_PlayerScore score = new Playtomic_PlayerScore();
		// The submitted name is playerName followed by uniqueID, and uniqueID itself starts with
		// playerName. So "Ann" on a device with id D is sent as "AnnAnnD".
		score.Name			= lbrScore.playerName + lbrScore.uniqueID;
		score.CustomData 	= lbrScore.customData;
		score.Points		= lbrScore.points;

		// Save an entry and return the top all time
		yield return StartCoroutine( Playtomic.Leaderboards.SaveAndList(lbrScore.table, score,true,"alltime",LeaderBoardManager.Self.leaderBoardNRows,true ) );
		
		
		// check for errors
		Playtomic_Response response = Playtomic.Leaderboards.GetResponse("SaveAndList");
		// On failure the scores list stays null and only success and error are set.
		LeaderBoardResponse lbr = new LeaderBoardResponse();
		if (response.Success){
			lbr.success = response.Success;
			
			lbr.scores = new List<LeaderBoardScore>();
			for(int i=0;i<response.Scores.Count;i++){
				LeaderBoardScore row = new LeaderBoardScore();
				Playtomic_PlayerScore scoreLI = response.Scores[i];
				row.playerName = scoreLI.Name;
				row.customData = scoreLI.CustomData;
				// Rank and Points are narrowed with an explicit int cast.
				row.rank   = (int)scoreLI.Rank;
				row.points   = (int)scoreLI.Points;
				lbr.scores.Add(row);
			}
			
		}else{
			lbr.success = response.Success;
			// The error text joins the code, description and message, separated by single spaces.
			lbr.error   = string.Format("{0} {1} {2}",response.ErrorCode,response.ErrorDescription,response.ErrorMessage);
		}
		// The event fires even when no rows came back, so observers always hear the outcome.
		if(OnSaveScoreResponse!=null) OnSaveScoreResponse( lbr );
	}


    /// <summary>
    /// This works the same way as Save, but the callback joins OnListScoreResponse and the request
    /// is a list-only query.
    /// </summary>
    public ILeaderBoardDataProvider Load(LeaderBoardList lbList, LBReponseCallback defaulCallback){
    	ObserveOnListScoreResponse(defaulCallback);
		StartCoroutine(ListScores(lbList));
		return this;
	}
	
	IEnumerator ListScores(LeaderBoardList lbList)
	{
		// Asks for page 1 of the all-time table named by lbList, with leaderBoardNRows rows per
		// page.
		yield return StartCoroutine( Playtomic.Leaderboards.List(lbList.table, true, "alltime", 1, LeaderBoardManager.Self.leaderBoardNRows ) );
		Playtomic_Response response = Playtomic.Leaderboards.GetResponse("List");
		LeaderBoardResponse lbr = new LeaderBoardResponse();
		if (response.Success){
			lbr.success = true;
				
			// A successful response with a null or empty Scores collection leaves lbr.scores null,
			// not an empty list.
			if(response.Scores!=null &&  response.Scores.Count>0){
				lbr.scores = new List<LeaderBoardScore>();
				for(int i=0;i<response.Scores.Count;i++){
					LeaderBoardScore row = new LeaderBoardScore();
					Playtomic_PlayerScore score = response.Scores[i];
					row.playerName = score.Name;
					row.customData = score.CustomData;
					row.rank     = (int)score.Rank;
					row.points   = (int)score.Points;
					lbr.scores.Add(row);
				}
			}
			
		}else{
			lbr.success = false;
			lbr.error   = string.Format("{0} {1} {2}",response.ErrorCode,response.ErrorDescription,response.ErrorMessage);
		}
		if(OnListScoreResponse!=null) OnListScoreResponse( lbr );
	}



}
