/// <summary>
/// Holds a tutorial's enabled flag and step, starting disabled at 0.
/// </summary>
public class TutorialSeqInfo
{
    public TutorialSeqInfo()
    {
        Enabled = false;
        Step = 0;
    }

    public bool Enabled { get; set; }

    public int Step { get; set; }
}
