/// <summary>
/// The five style slots, in the order of association ids "1" to "5".
/// </summary>
public enum StyleType
{
	BG,
	Clothes,
	Desk,
	Chair,
	Plate
}
