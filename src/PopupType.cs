/// <summary>
/// The kinds of popup that PopupController.ShowPopup accepts; Notice is the only kind.
/// </summary>
public enum PopupType
{
	Notice
}
