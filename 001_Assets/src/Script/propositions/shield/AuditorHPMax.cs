/// <summary>
/// Samples the team's max HP every frame after start and keeps the highest encoded value. At game
/// end it reports CHANGE_HP_MAX if that value ever rose above the max captured before play.
/// </summary>
public class AuditorHPMax : AbstractAuditor
{
    private bool start;

    private int MaxHPBeforeGameStart;
    private int MaxHPPlayGame;
	
	public AuditorHPMax()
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
        
        // The values are compared in encoded form, which keeps their order. A starting max of 500
        // is stored as 991, so a seen max of 501 (993) is flagged. Starting maxes below 10 are not
        // checked.
        if( MaxHPPlayGame > MaxHPBeforeGameStart && MaxHPBeforeGameStart > 10 )
        {
            MissionGlobal.Log.Error( string.Format( "MissionAuditor: Error Changed HP Max.: Original HP Max({0}) -> User HP MAX ({1})", dec( MaxHPBeforeGameStart ), dec( MaxHPPlayGame ) ) );
            result = ( ( int )AUDIT_RESULT.CHANGE_HP_MAX );
        }
        
        return  result;
    }
    
    public override void OnUpdate()
    {
        if( start == false )
        {
            return;
        }
        
        int hp  = enc( MissionGlobal.Mission.MyMonsterTeam.GetHPMax() );
        
        if( hp > MaxHPPlayGame )
        {
            MaxHPPlayGame   = hp;
        }
    }
}
