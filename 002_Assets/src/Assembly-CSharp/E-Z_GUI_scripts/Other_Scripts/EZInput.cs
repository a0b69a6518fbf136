/// <summary>
/// A callback function signature for EZ GUI input events.
/// </summary>
public delegate void EZInputDelegate( ref POINTER_INFO ptr );
