/*
 * Parses a JSON string into player fields. The constructor sets five fields and leaves DeviceID
 * and AchievementData null.
 */
using SimpleJSON;

public class GamePlayer
{
	public string PlayerID;
	public string DeviceID;
	public string MunerisID;
	public string PlayerName;
	public string CreationTime;
	public string LastLoginTime;
	public string AchievementData;

	public GamePlayer (string json)
	{
		JSONNode node = JSON.Parse (json);
		PlayerID = (string)node ["playerId"];
		MunerisID = (string)node ["munerisId"];
		PlayerName = (string)node ["name"];
		CreationTime = (string)node ["creationTime"];
		LastLoginTime = (string)node ["lastLoginTime"];
	}
}
