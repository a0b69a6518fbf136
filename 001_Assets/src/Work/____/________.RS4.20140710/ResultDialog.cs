/*
 * Plain holder for what a result dialog shows: logo type, helper message info, response parameter,
 * an effect flag and a sound id. The shorter constructors all chain to the five-argument one. They
 * fill helper info with null, the effect flag with false and the sound id with -1, and the
 * helper-info constructor uses logoType.none.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class ResultDialog
{
    public ResultDialog(ModalDialogResult.logoType logotype, ModalDialog.ResponseParameter param)
        : this(logotype, null, param, false, -1)
    {
    }

    public ResultDialog(ModalDialogResult.logoType logotype, ModalDialog.ResponseParameter param, bool effectflag)
        : this(logotype, null, param, effectflag, -1)
    {
    }

    public ResultDialog(ModalDialogResult.logoType logotype, ModalDialog.ResponseParameter param, bool effectflag, int seid)
        : this(logotype, null, param, effectflag, seid)
    {
    }

    public ResultDialog(MessageHelperInfo helperinfo, ModalDialog.ResponseParameter param)
        : this(ModalDialogResult.logoType.none, helperinfo, param, false, -1)
    {
    }

    public ResultDialog(ModalDialogResult.logoType logotype, MessageHelperInfo helperinfo, ModalDialog.ResponseParameter param, bool effectflag, int seid)
    {
        Logotype = logotype;
        HelperInfo = helperinfo;
        Param = param;
        EffectFlag = effectflag;
        SeId = seid;
    }

    public ModalDialogResult.logoType Logotype;

    public MessageHelperInfo HelperInfo;

    public ModalDialog.ResponseParameter Param;

    public bool EffectFlag;

    public int SeId;
}
