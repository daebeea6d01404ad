/*
 * Describes one user action on an object as a value type: the action, object ID, instance ID,
 * position and amount.
 */
using UnityEngine;

public struct ObjectInstance
{
	public UserAction ActionType;
	public Vector3 Position;
	public string ID;
	public string InstanceID;
	public int Amount;

	/// <summary>
	/// The short form reuses the object ID as the instance ID, places the instance at Vector3.zero
	/// and sets the amount to 1.
	/// </summary>
	public ObjectInstance(UserAction action, string id)
	{
		ActionType = action;
		ID = id;
		InstanceID = id;
		Amount = 1;
		Position = Vector3.zero;
	}
	public ObjectInstance(UserAction action, string id, string instanceID, Vector3 position)
	{
		ActionType = action;
		ID = id;
		InstanceID = instanceID;
		Position = position;
		Amount = 1;
	}

	public ObjectInstance(UserAction action, string id, string instanceID, Vector3 position, int amount)
	{
		ActionType = action;
		ID = id;
		InstanceID = instanceID;
		Position = position;
		Amount = amount;
	}
}
