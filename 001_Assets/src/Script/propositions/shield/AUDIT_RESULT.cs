// What each Auditor*.OnGameEnd returns when it finds cheating (0: nothing found); MissionAuditor.OnGameEnd reports every
// code above 0 to the server in get_options' option_types, so each must be above 0 and tell its auditor apart.
public enum AUDIT_RESULT
{
    OVER_HP                 = 1,
    CHANGE_HP_MAX           = 2,
    SKILLBOX                = 3,
    ATTACK_POINT            = 4,
    PLAY_TIME_CHANGED       = 5,
    ANDROID_PKG_CHANGED     = 6,
    ANDROID_CRACKING_TOOL   = 7,
    ANDROID_ROOT            = 8,
    IOS_PKG_CHANGED         = 9,
    IOS_CRACKING_TOOL       = 10,
    IOS_JAILBREAK           = 11,
}
