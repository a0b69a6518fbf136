/// <summary>
/// Saves the team attack point in encoded form before play, then reports ATTACK_POINT at game end
/// if the live value is higher than it was at start.
/// </summary>
public class AuditorAttackPoint : AbstractAuditor
{
    //マスタからの計算じゃないと正確な値取れないし微妙

    private int TotalAPBeforeGameStart;
	
	public AuditorAttackPoint()
	{
	}
    
    public override void OnBeforeGameStart()
    {
        TotalAPBeforeGameStart  = enc( MissionGlobal.Mission.MyMonsterTeam.GetAttackPoint() );
    }
    
    public override int OnGameEnd()
    {
        int result          = 0;
        
        int end     = MissionGlobal.Mission.MyMonsterTeam.GetAttackPoint();
        
        // A stored value above 10 means the starting AP was at least 10, since enc(10)=11 and
        // enc(9)=9. For example, AP 100 is stored as 191, so an end AP of 120 is flagged.
        if( end > dec( TotalAPBeforeGameStart ) && TotalAPBeforeGameStart > 10 )
        {
            MissionGlobal.Log.Error( string.Format( "MissionAuditor: Error Attack Point.: Original AP({0}) -> AP({1})", dec( TotalAPBeforeGameStart ), end ) );
            result = ( ( int )AUDIT_RESULT.ATTACK_POINT );
        }
        
        return  result;
    }
    
    public override void OnUpdate()
    {
    }
}
