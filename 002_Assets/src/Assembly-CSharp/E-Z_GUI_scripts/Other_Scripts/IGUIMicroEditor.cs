/// <summary>
/// Interface for objects that let a script and method be selected in the editor.
/// </summary>
public interface IGUIScriptSelector
{
    /// <summary>
    /// Draws the selection of a script and one of its methods.
    /// </summary>
    /// <param name="script">The currently selected script.</param>
    /// <param name="method">The currently selected method.</param>
    /// <returns>The selected script.</returns>
    UnityEngine.MonoBehaviour DrawScriptSelection( UnityEngine.MonoBehaviour script, ref string method );
}
