/// <summary>
/// Counts skill boxes gained normally, gained through a leader skill, and used, keeping all three
/// counters encoded. At game end it reports SKILLBOX only when uses exceed the two gain counts
/// combined. Extra unused gains pass without a report.
/// </summary>
public class AuditorSkillBox : AbstractAuditor
{
    //挙動変更で余分にスキルボックス取れたまま消費されてない時はエラー出さずに静かに終了
    //消費> 入手し始めた場合はエラー
    
    int SkillBoxGetNum;
    int SkillBoxGetNumByLeaderSkill;
    int SkillBoxUseNum;
    
	public AuditorSkillBox()
	{
	}
    
    public override void OnBeforeGameStart()
    {
        // These resets must run before any On* counter call, because an unset field holds 0, and 0
        // decodes as 4, not 0.
        SkillBoxGetNum              = enc( 0 );
        SkillBoxUseNum              = enc( 0 );
        SkillBoxGetNumByLeaderSkill = enc( 0 );
    }
    
    public override int OnGameEnd()
    {
        int result          = 0;
        
        // For example, 2 normal gains plus 1 leader-skill gain against 4 uses is reported, while 3
        // uses passes.
        if( ( dec( SkillBoxUseNum ) > dec( SkillBoxGetNum ) + dec( SkillBoxGetNumByLeaderSkill ) ) )
        {
            MissionGlobal.Log.Error( string.Format( "MissionAuditor: Error SkillBox Get and Use Number.: Get {0} GetByLeaderSkill {1}  Use {2}", dec( SkillBoxGetNum ), dec( SkillBoxGetNumByLeaderSkill ), dec( SkillBoxUseNum )  ) );
            result      = ( ( int )AUDIT_RESULT.SKILLBOX );
        }
        
        return  result;
    }
    
    public override void OnUpdate()
    {
    }
    
    public void OnGetSkillBox()
    {
        SkillBoxGetNum  = enc( dec( SkillBoxGetNum ) + 1 );
    }
    
    public void OnGetSkillBoxByLeaderSkill()
    {
        SkillBoxGetNumByLeaderSkill    = enc( dec( SkillBoxGetNumByLeaderSkill ) + 1 );
    }
    
    public void OnUseSkillBox()
    {
        SkillBoxUseNum  = enc( dec( SkillBoxUseNum ) + 1 );
    }
}
