/// <summary>
/// Interface for an item of a doubly linked list.
/// </summary>
public interface IEZLinkedListItem<T>
{
    /// <summary>
    /// The previous item in the chain.
    /// </summary>
    T prev { get; set; }
    /// <summary>
    /// The next item in the chain.
    /// </summary>
    T next { get; set; }
}
