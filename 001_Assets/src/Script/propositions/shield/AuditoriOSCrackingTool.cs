/// <summary>
/// Checks for iOS cracking tools once, at game end. A fresh DetectCrackingiOS is asked; a hit is
/// logged and returns IOS_CRACKING_TOOL, otherwise 0.
/// </summary>
public class AuditoriOSCrackingTool : AbstractAuditor
{
	public AuditoriOSCrackingTool()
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
        
        if( detect.hasCrackingApplications() )
        {
            MissionGlobal.Log.Error( "MissionAuditor: AuditoriOSCrackingTool hasCrackingApplications=true" );
            result = ( ( int )AUDIT_RESULT.IOS_CRACKING_TOOL );
        }
        
        return result;
    }
}
