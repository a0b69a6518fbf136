/// <summary>
/// Checks the Android app binary once, at game end. A fresh DetectCrackingAndroid is asked whether
/// the binary changed; if so, the hit is logged and ANDROID_PKG_CHANGED is returned, otherwise 0.
/// </summary>
public class AuditorAndroidChangeAppBinary : AbstractAuditor
{
	public AuditorAndroidChangeAppBinary()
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
        
        if( detect.isChangedApplicationBinary() )
        {
            MissionGlobal.Log.Error( "MissionAuditor: AuditorAndroidChangeAppBinary isChangedApplicationBinary=true" );
            result = ( ( int )AUDIT_RESULT.ANDROID_PKG_CHANGED );
        }
        
        return result;
    }
}
