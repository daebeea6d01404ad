public enum Ease
{
	Linear
}
