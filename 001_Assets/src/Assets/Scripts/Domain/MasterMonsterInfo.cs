/*
 * A read-only view of one monster master row plus its skill row. It exposes row columns under
 * game-facing names and turns attribute, species and growth codes into display names through
 * MonsterViewName. Every getter reads the stored row on each call, so the row must be non-null
 * before any of them is used.
 */
using System.Text;

/// <summary>
/// マスターのモンスター情報を保持するためのクラス
/// </summary>
public sealed class MasterMonsterInfo {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMonsterInfo(DataMonsterRow data, DataSkillRow skill)
	{
		RawData = data;
		RawSkillData = skill;
	}

	public int Id{
		get{ return RawData.id; }
	}

	public string ViewName {
		get { return MonsterViewName.Name (RawData); }
	}

	public int BookId {
		get { return RawData.book_id; }
	}

	public int Rarity {
		get { return RawData.rarity; }
	}

	public int Attribute {
		get { return RawData.attribute; }
	}
	
	/// <summary>
	/// Species reads the assortment column, and SpeciesViewName below resolves this same value.
	/// </summary>
	public int Species {
		get { return RawData.assortment; }
	}

	public int Cost {
		get { return RawData.cost; }
	}

	public int GrowType {
		get { return RawData.grow_type; }
	}

	public int FirstHp {
		get { return RawData.first_hp; }
	}

	public int LastHp {
		get { return RawData.last_hp; }
	}

	public int FirstAttackPoint {
		get { return RawData.first_attack; }
	}

	public int LastAttackPoint {
		get { return RawData.last_attack;}
	}
	
	public int AttackTurn {
		get { return RawData.attack_count;}
	}

	public string ImageFile {
		get { return RawData.image; }
	}
	
	public string IconFile {
		get { return RawData.icon; }
	}
	
	public string AppearanceAnimFile {
		// The appearance_type column holds a file name string, which is exposed here under that
		// name.
		get { return RawData.appearance_type; }
	}

	public int IconNo{
		get { return RawData.icon_no; }
	}

	public int Size{
		get{ return RawData.show_size;}
	}

	public int SkillUsage{
		get{ return RawData.skill_usage;}
	}

	/// <summary>
	/// 属性のゲーム上での名前
	/// </summary>
	public string AttributeViewName{
		// Resolved from the numeric Attribute code on every read; nothing is cached.
		get { return MonsterViewName.Attribute (Attribute); }
	}

	/// <summary>
	/// 種族のゲーム上での名前
	/// </summary>
	public string SpeciesViewName{
		get { return MonsterViewName.Species (Species); }
	}

	/// <summary>
	/// 育成区分のゲーム上での名前
	/// </summary>
	public string GrowTypeViewName{
		get { return MonsterViewName.GrowType (GrowType); }
	}

	public DataMonsterRow RawData {
		get; private set;
	}
	public DataSkillRow RawSkillData {
		get; private set;
	}

	// デバッグ用
	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder ();
		// Builds two lines: identity and classification first, then HP and attack as first/last
		// pairs, for example hp:100/500.
		sb.AppendFormat ("id:{0} viewName:{1} bookNo:{2} rarity:{3} attr:{4} tribe:{5} cost:{6} growth:{7}\n",
		                 Id, ViewName, BookId, Rarity, Attribute, Species, Cost, GrowType);
		sb.AppendFormat ("hp:{0}/{1} atk:{2}/{3} atkturn:{4}",
		                 FirstHp, LastHp, FirstAttackPoint, LastAttackPoint, AttackTurn);
		return sb.ToString ();
	}
}
