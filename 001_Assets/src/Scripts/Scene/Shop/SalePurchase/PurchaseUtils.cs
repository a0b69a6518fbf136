/*
 * Formats the contents of a present group as text and marks presents as received in the cached
 * status.
 */
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PresentUtils
{
    public static string FormatContents(MessagePresentGroupInfo present)
    {
        return FormatContents(present, new StringBuilder()).ToString();
    }

    /// <summary>
    /// Appends one line per item, with the amount formatted by resource type, then one per monster
    /// whose name lookup succeeds; monsters without a name are left out. Returns the same builder
    /// so calls can chain.
    /// </summary>
    public static StringBuilder FormatContents(MessagePresentGroupInfo present, StringBuilder s)
    {
        foreach (var i in present.Items)
        {
            s.Append(CommonUtils.FormatPrice(i.Num, i.ResType));
            s.Append(CommonUtils.NewLine());
        }
        string name;
        foreach (var i in present.Monsters)
        {
            if (CommonUtils.TryGetMonsterName(i.MonsterId, out name))
            {
                s.Append(name);
                s.Append(CommonUtils.NewLine());
            }
        }
        return s;
    }

    public static bool HasPresent(MessagePresentGroupInfo present)
    {
        // A group id of 0 or less counts as no present.
        return (present != null) && (present.PresentGroupId > 0);
    }

    public static void SetPresentReceivedFlag(bool playSound)
    {
        var responseGetStatus = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
        if (responseGetStatus != null)
        {
            // Only the cached news status is updated; without a cached response no flag is set.
            responseGetStatus.Flags = BitUtility.Set(responseGetStatus.Flags, ConstStatusFlag.PRESENT);
        }
        if (playSound)
        {
            SeHandler.Instance.Play((int)SeID.RankUp);
        }
    }
}
