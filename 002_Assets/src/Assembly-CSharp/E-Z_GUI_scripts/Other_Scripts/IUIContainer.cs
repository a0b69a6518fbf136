/// <summary>
/// Interface to provide a non-derived mechanism to figure out
/// if a game object is an EZ GUI "Container".
/// </summary>
public interface IUIContainer : IEZDragDrop, IUIObject
{
    /// <summary>
    /// Make a gameobject a "child".
    /// </summary>
    void AddChild( UnityEngine.GameObject go );
	/// <summary>
	/// Remove the child from the container.
    /// </summary>
	void RemoveChild( UnityEngine.GameObject go );

    /// <summary>
    /// Add a "subject".
    /// </summary>
    void AddSubject( UnityEngine.GameObject go );
    /// <summary>
    /// Remove a subject.
    /// </summary>
    void RemoveSubject( UnityEngine.GameObject go );
}
