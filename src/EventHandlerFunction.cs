/// <summary>
/// Callback type for event listeners that take no event data.
/// </summary>
public delegate void EventHandlerFunction();
