/// <summary>
/// An EZDragDrop event callback.
/// </summary>
public delegate void EZDragDropDelegate( EZDragDropParams parms );
/// <summary>
/// EZDragDrop events
/// </summary>
public enum EZDragDropEvent
{
    /// <summary>A dragging operation has started.</summary>
    Begin,
    /// <summary>A dragging operation is in progress.</summary>
    Update,
    /// <summary>A dragged object entered this object.</summary>
    DragEnter,
    /// <summary>A dragged object left this object.</summary>
    DragExit,
    /// <summary>
    /// A drag operation was cancelled.
    /// </summary>
    Cancelled,
    /// <summary>
    /// A cancelled drag operation has finished.
    /// </summary>
    CancelDone,
    /// <summary>
    /// A dragged object was dropped on this object.
    /// </summary>
    Dropped
}
