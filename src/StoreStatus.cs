/// <summary>
/// The outcome of a store request; None means no answer has come yet.
/// </summary>
public enum StoreStatus
{
	None,
	Success,
	Fail
}
