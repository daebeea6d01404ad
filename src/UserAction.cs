/// <summary>
/// The kind of action an ObjectInstance records; no kind is named yet.
/// </summary>
public enum UserAction
{
}
