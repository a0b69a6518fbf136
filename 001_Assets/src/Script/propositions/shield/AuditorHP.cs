/// <summary>
/// Keeps the highest encoded current HP seen on any frame, and at game end reports OVER_HP if that
/// peak ever went above the team's max HP captured at start.
/// </summary>
public class AuditorHP : AbstractAuditor
{
    /// <summary>
    /// OnUpdate does nothing until OnBeforeGameStart has stored the starting max and set this flag.
    /// </summary>
    private bool start;
    
    private int MaxHPBeforeGameStart;
    private int HPPlayGameMax;
	
	public AuditorHP()
	{
	}
    
    public override void OnBeforeGameStart()
    {
        MaxHPBeforeGameStart        = enc( MissionGlobal.Mission.MyMonsterTeam.GetHPMax() );
        
        start               = true;
    }
    
    public override int OnGameEnd()
    {
        int result          = 0;

        // Both values are encoded, and enc is increasing, so they compare the same way as the real
        // values. A max of 500 becomes 991 and a seen HP of 520 becomes 1031, which is flagged.
        if( HPPlayGameMax > MaxHPBeforeGameStart && MaxHPBeforeGameStart > 10 )
        {
            MissionGlobal.Log.Error( string.Format( "MissionAuditor: Error Over HP Max.: Original HP Max({0}) -> User HP({1})", dec( MaxHPBeforeGameStart ), dec( HPPlayGameMax ) ) );
            result = ( ( int )AUDIT_RESULT.OVER_HP );
        }
        
        return  result;
    }
    
    public override void OnUpdate()
    {
        if( start == false )
        {
            return;
        }
        int hp  = enc( MissionGlobal.Mission.MyMonsterTeam.GetHP() );
        
        if( hp > HPPlayGameMax )
        {
            HPPlayGameMax   = hp;
        }
    }
}
