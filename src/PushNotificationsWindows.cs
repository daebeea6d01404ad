using UnityEngine;

/// <summary>
/// Adds no members, so all behavior comes from Pushwoosh.
/// </summary>
public class PushNotificationsWindows : Pushwoosh
{
	
}
