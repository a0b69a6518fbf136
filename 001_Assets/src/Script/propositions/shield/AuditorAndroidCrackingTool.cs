/// <summary>
/// Checks for Android cracking tools once, at game end. A fresh DetectCrackingAndroid reports
/// whether any are installed; a hit is logged and returns ANDROID_CRACKING_TOOL, otherwise 0.
/// </summary>
public class AuditorAndroidCrackingTool : AbstractAuditor
{
	public AuditorAndroidCrackingTool()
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
        
        if( detect.hasCrackingApplications() )
        {
            MissionGlobal.Log.Error( "MissionAuditor: AuditorAndroidCrackingTool hasCrackingApplications=true" );
            result = ( ( int )AUDIT_RESULT.ANDROID_CRACKING_TOOL );
        }
        
        return result;
    }
}
