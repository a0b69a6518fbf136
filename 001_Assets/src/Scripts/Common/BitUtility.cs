/// <summary>
/// Static helpers that test, set or clear bit number bitnum of an int flag word; each returns the
/// result and leaves the caller's variable as it was.
/// </summary>
public class BitUtility
{
    public static bool Test(int status, int bitnum)
    {
        int num = 1 << bitnum;

        return ((status & num) == num);
    }

    public static int Set(int status, int bitnum)
    {
        int num = 1 << bitnum;

        return (status = status | num);
    }

    public static int Reset(int status, int bitnum)
    {
        int num = 1 << bitnum;

        return (status = status & ~num);
    }
}
