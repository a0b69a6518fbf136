/*
 * Builds the registered auditors in a fixed list and forwards each mission hook to them in that
 * order. At game end, every nonzero result code is collected into one request sent through
 * NetworkManager. The five stat auditors are also kept in public fields, so other code can call
 * their extra methods, such as the skill box counters.
 */
using System.Collections.Generic;

public class MissionAuditor
{
    public AuditorHP HP;
    public AuditorHPMax HPMax;
    public AuditorSkillBox SkillBox;
    public AuditorAttackPoint AttackPoint;
    public AuditorPlayTime PlayTime;

    public List<AbstractAuditor> Auditors   = new List<AbstractAuditor>();

    public MissionAuditor()
    {
        //HPの書き換え
        HP              = new AuditorHP();
        HPMax           = new AuditorHPMax();
        SkillBox        = new AuditorSkillBox();
        AttackPoint     = new AuditorAttackPoint();
        PlayTime        = new AuditorPlayTime();
        
        // Registration order sets the order of calls and of codes in the request. The iOS auditor
        // classes are not added here.
        Auditors.Add( HP );
        Auditors.Add( HPMax );
        Auditors.Add( SkillBox );
        Auditors.Add( AttackPoint );
        Auditors.Add( PlayTime );
        
        // 加工を検知
        Auditors.Add( new AuditorAndroidChangeAppBinary() );
        // クラックツールを検知
        Auditors.Add( new AuditorAndroidCrackingTool() );
        // ルートを検知
        Auditors.Add( new AuditorAndroidRoot() );
    }

    public void OnBeforeGameStart()
    {
        for( int i= 0; i<this.Auditors.Count; i++ )
        {
            Auditors[i].OnBeforeGameStart();
        }
    }
    
    public void OnUpdate()
    {
        for( int i= 0; i<this.Auditors.Count; i++ )
        {
            Auditors[i].OnUpdate();
        }
    }
    
    public void OnGameEnd()
    {
        Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetOptionsRequest request = null;
        for( int i= 0; i<this.Auditors.Count; i++ )
        {
            // A result of 0 means the check passed. Only positive codes are gathered, one entry
            // per failing auditor.
            int result  = Auditors[i].OnGameEnd();
            if( result > 0 )
            {
                // The request is created lazily, so nothing is sent when every auditor passes.
                if( request == null )
                {
                    request = new Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetOptionsRequest();
                }
                request.OptionTypes.Add( result );
            }
        }
        
        // The response callback does nothing, so the outcome of the report has no effect on the
        // game.
        if( request != null )
        {
            MissionGlobal.Log.Error( "MissionAuditor Detect." );
            //管理局に通報
            NetworkManager.Controller.AddRequest( request, delegate( Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response ) { return; } );
        }
    }
}
