/// <summary>
/// What an achievement watches; the name is the key passed to TaskController.AddPendingCheckKey.
/// </summary>
public enum TaskCondition
{
	CURRENCY
}
