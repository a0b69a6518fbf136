/// <summary>
/// Holds one player-rank master row: the experience needed for the next rank, stamina, guts and
/// their recovery time, the cost cap, the friend cap and the PvP round and cost caps. The
/// constructor copies each of its nine arguments into the field of the same name without any
/// checks, so callers must pass them in the order shown.
/// </summary>
public class DataPlayerRankRow
{
		public int	id;					// 랭크 번호
		public int	next_exp;					// 다음 랭크까지 필요한 경험치
		public int	stamina;					// 스테미너
		public int	guts;					// 용기
	public int	guts_recovery_time;
		public int	max_cost;					// 최대 코스트
	    public int	max_friend;				    // 최대친구수 
	public int	max_pvp_rounds;
	public int	max_pvp_cost;
	
	
	/// <summary>
	/// 그룹 단위 생성자
	/// </summary>
	public DataPlayerRankRow(
				int	id												,
				int	next_exp										,
				int	stamina											,
				int	guts											,
			    int guts_recovery_time                              ,
				int	max_cost										,
				int	max_friend										,
				int	max_pvp_rounds									,
				int	max_pvp_cost									
		)
	{
		
		this.id													= id;
		this.next_exp											= next_exp;
		this.stamina											= stamina;
		this.guts												= guts;
	    this.guts_recovery_time                                 = guts_recovery_time;
		this.max_cost											= max_cost;
	    this.max_friend                                         = max_friend;
		this.max_pvp_rounds										= max_pvp_rounds;
		this.max_pvp_cost										= max_pvp_cost;
	}
}
