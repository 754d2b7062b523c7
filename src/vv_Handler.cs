/// <summary>
/// A callback with no arguments and no result, handed to popups and to UserData's change handlers.
/// </summary>
public delegate void vv_Handler();
