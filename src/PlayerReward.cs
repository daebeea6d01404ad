/*
 * Parses a JSON string into a player reward record, reading snake_case keys such as
 * "available_time".
 */
using SimpleJSON;

public class PlayerReward
{
	public string PlayerID;
	public string RewardID;
	public long AvailableTime;
	public bool ReceiveFlag;

	public PlayerReward (string json)
	{
		JSONNode node = JSON.Parse (json);
		PlayerID = (string)node ["player_id"];
		RewardID = (string)node ["reward_id"];
		AvailableTime = node ["available_time"].AsLong;
		ReceiveFlag = node ["receive_flag"].AsBool;
	}
}
