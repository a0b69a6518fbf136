/// <summary>
/// Compares the GUI stopwatch against its own last reading. During play, a reading that drops by
/// more than one second sets a sticky flag. At game end, the flag or a result elapsed time more
/// than one second below the last reading returns PLAY_TIME_CHANGED.
/// </summary>
public class AuditorPlayTime : AbstractAuditor
{
    private bool start;
    
    private float time;
    
    private bool flagChanged;
	
	public AuditorPlayTime()
	{
        time                    = encf( 0 );
	}
	
    public override void OnBeforeGameStart()
    {
        time                  = encf( 0 );
        flagChanged           = false;
		start                 = true;
    }
    
    public override int OnGameEnd()
    {
        //playtime
        if( flagChanged )
        {
            return ( int )AUDIT_RESULT.PLAY_TIME_CHANGED;
        }
        
        float timePlayed        = decf( time );

        // The result may be up to one second behind the last reading. With a last reading of 60.0,
        // an ElapsedTime of 59.5 passes and 58.9 is reported.
        if( MissionGlobal.Mission.Result.ElapsedTime + 1 < timePlayed )
        {
            MissionGlobal.Log.Error( string.Format( "MissionAuditor: Error PlayTime changed after playing. : {0} -> {1}", timePlayed, MissionGlobal.Mission.Result.ElapsedTime ) );
            return ( int )AUDIT_RESULT.PLAY_TIME_CHANGED;
        }
        
        return 0;
    }
    
    public override void OnUpdate()
    {
		if( start == false )
        {
			return;
		}
        float timePlayRover     = MissionGlobal.Stage.GUI2D.StopWatch.ElapsedTime;
        float timePlayedRover   = decf( time );
        
        // With a previous reading of 30 and a current reading of 28.5, the flag is set. It stays
        // set until the next OnBeforeGameStart.
        if( flagChanged == false && timePlayedRover > timePlayRover + 1 )
        {
            flagChanged         = true;
            MissionGlobal.Log.Error( string.Format( "MissionAuditor: Error PlayTime changed on playing: {0} -> {1}", timePlayedRover, timePlayRover ) );
        }
        
        time    = encf( timePlayRover );
    }
}
