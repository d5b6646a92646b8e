/*
 * The result handed to leaderboard callbacks: a success flag, error text and score rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderBoardResponse
{
	public bool success;
	public string error;
	public List<LeaderBoardScore> scores;
}
