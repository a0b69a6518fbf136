/// <summary>
/// Checks the iOS app binary once, at game end. A fresh DetectCrackingiOS is asked whether the
/// binary changed; a hit is logged and returns IOS_PKG_CHANGED, otherwise 0.
/// </summary>
public class AuditoriOSChangeAppBinary : AbstractAuditor
{
    public AuditoriOSChangeAppBinary()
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
        
        DetectCrackingiOS detect = new DetectCrackingiOS();
        
        if( detect.isChangedApplicationBinary() )
        {
            MissionGlobal.Log.Error( "MissionAuditor: AuditoriOSChangeAppBinary isChangedApplicationBinary=true" );
            result = ( ( int )AUDIT_RESULT.IOS_PKG_CHANGED );
        }
        
        return result;
    }
}
