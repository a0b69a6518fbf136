/// <summary>
/// Checks for an Android root process once, at game end. A fresh DetectCrackingAndroid is asked; a
/// hit is logged and returns ANDROID_ROOT, otherwise 0.
/// </summary>
public class AuditorAndroidRoot : AbstractAuditor
{
	public AuditorAndroidRoot()
	{
	}
	
    public override void OnBeforeGameStart()
    {
    }
    
    public override void OnUpdate()
    {
    }
    
    public override int OnGameEnd()
    {
        int result = 0;
        
        DetectCrackingAndroid detect = new DetectCrackingAndroid();
        
        if( detect.isRootProcess() )
        {
            MissionGlobal.Log.Error( "MissionAuditor: AuditorAndroidRoot isRootProcess=true" );
            result = ( ( int )AUDIT_RESULT.ANDROID_ROOT );
        }
        
        return result;
    }
}
