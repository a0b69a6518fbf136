/// <summary>
/// Signature of the callback arguments for keyboard commit.
/// </summary>
public delegate void EZKeyboardCommitDelegate( IKeyFocusable control );
