/// <summary>
/// The three store sections a listing can belong to.
/// </summary>
public enum StoreTypes
{
	IAP,
	Exchange,
	Supercharge
}
