/// <summary>
/// This interface is to allow for a loosely-coupled solution to the radio
/// button grouping problem.
/// </summary>
public interface IRadioButton
{
    /// <summary>
    /// The current value of the radio button.
    /// </summary>
    bool Value { get; set; }
    /// <summary>
    /// Name of the radio button object.
    /// </summary>
    string name { get; set; }
}
