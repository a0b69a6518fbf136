/// <summary>
/// Plain holder for one gacha entry's settings: an id, a type, a supply-button value, a
/// magical-gacha type and a list of material ints. The parameterless constructor zeroes the ints
/// and starts with an empty list, while the other constructor keeps the caller's list as given.
/// </summary>
public class GachaMonsterListParameter
{
	public GachaMonsterListParameter()
	{
		GachaId = 0;
		GachaType = 0;
		SupplyButtonEnable = 0;
		MagicalGachaType = 0;
		MagicalGachaMaterials = new System.Collections.Generic.List<int>();
	}
	
	public GachaMonsterListParameter(int id, int type, int supplyButtonEnable, int magicalType, System.Collections.Generic.List<int> materials)
	{
		GachaId = id;
		GachaType = type;
		SupplyButtonEnable = supplyButtonEnable;
		MagicalGachaType = magicalType;
		MagicalGachaMaterials = materials;
	}
	
	public int GachaId {
		get;
		set;
	}

	public int GachaType {
		get;
		set;
	}

	public int SupplyButtonEnable
	{
		get;
		set;
	}
	
	public int MagicalGachaType
	{
		get;
		set;
	}

	public System.Collections.Generic.List<int> MagicalGachaMaterials
	{
		get;
		set;
	}
}
