/// <summary>
/// A drop object of type ConfusionBomb that returns drop sound id 2 and collect sound id 26, and
/// carries a public Ratio.
/// </summary>
public class ConfusionBomb : global::AbstractDropObject
{
	public int Ratio;
	public override global::DropObjectType GetDropObjectType()
	{
		return global::DropObjectType.ConfusionBomb;
	}
	public override int GetSEIdDrop()
	{
		return 2;
	}
	public override int GetSEIdCollect()
	{
		return 26;
	}
}
