/*
 * Callback type for event listeners that take the dispatched Event object.
 */
using Welrotec.Core.Events;

public delegate void DataEventHandlerFunction( Event e);
