/*
 * Holds one game's settings read from a JSON node: its type, name, three flags, and a start and
 * end time stored as longs.
 */
using UnityEngine;
using SimpleJSON;

public class Game
{
	public string GameID;
	public int Type;
	public string Name;
	public bool SnapshotFlag;
	public bool RankingFlag;
	public bool ActiveFlag;
	public long StartTime;
	public long EndTime;

	public Game (JSONNode Data)
	{
		GameID = (string)Data ["gameId"];
		Type = Data ["type"].AsInt;
		Name = (string)Data ["name"];
		SnapshotFlag = Data ["snapshotFlag"].AsBool;
		RankingFlag = Data ["rankingFlag"].AsBool;
		ActiveFlag = Data ["activeFlag"].AsBool;
		StartTime = Data ["startTime"].AsLong;
		EndTime = Data ["endTime"].AsLong;
	}
}
