/// <summary>
/// A callback with no arguments; Timer calls its UIUpdateFunction once every tick.
/// </summary>
public delegate void UpdateHandler();
