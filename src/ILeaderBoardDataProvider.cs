/// <summary>
/// Answers a leaderboard request.
/// </summary>
public delegate void LBReponseCallback(LeaderBoardResponse response);

/// <summary>
/// A leaderboard backend: saves scores and lists tables, answering through callbacks.
/// </summary>
public interface ILeaderBoardDataProvider
{
	void ObserveOnSaveScoreResponse(LBReponseCallback callback);
	void ObserveOnListScoreResponse(LBReponseCallback callback);
	void ClearObsevers();
	ILeaderBoardDataProvider Save(LeaderBoardScore lbScore, LBReponseCallback defaulCallback);
	ILeaderBoardDataProvider Load(LeaderBoardList lbList, LBReponseCallback defaulCallback);
}
