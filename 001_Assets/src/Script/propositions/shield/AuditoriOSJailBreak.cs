/// <summary>
/// Checks for an iOS jailbreak at game end using two tests from one DetectCrackingiOS: a root
/// process and use of disabled functions. Each test that hits is logged separately.
/// </summary>
public class AuditoriOSJailBreak : AbstractAuditor
{
    public AuditoriOSJailBreak()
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
        
        bool found = false;
        
        if( detect.isRootProcess() )
        {
            found = true;
            MissionGlobal.Log.Error( "MissionAuditor: AuditoriOSJailBreak isRootProcess=true" );
        }
        
        if( detect.useDisableFunctions() )
        {
            found = true;
            MissionGlobal.Log.Error( "MissionAuditor: AuditoriOSJailBreak useDisableFunctions=true" );
        }
        
        // Both tests always run, but a single IOS_JAILBREAK code is returned whether one or both
        // of them hit.
        if( found )
        {
            result = ( ( int )AUDIT_RESULT.IOS_JAILBREAK );
        }
        
        return result;
    }
}
