/*
 * Names the leaderboard table that a Load request reads from.
 */
using UnityEngine;

public class LeaderBoardList 
{
	public string table;
}
