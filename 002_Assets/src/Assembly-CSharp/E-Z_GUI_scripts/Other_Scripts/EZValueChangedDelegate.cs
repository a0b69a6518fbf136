/// <summary>
/// Signature for a value changed event callback.
/// </summary>
public delegate void EZValueChangedDelegate( IUIObject obj );
