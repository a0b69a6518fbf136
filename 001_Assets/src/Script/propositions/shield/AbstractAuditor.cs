/// <summary>
/// Base for per-mission checks with start, per-frame and end hooks, plus helpers storing a number
/// as 2p-9 and restoring it as (q+9)/2, so 100 is kept as 191.
/// </summary>
public abstract class AbstractAuditor
{
    public abstract void OnBeforeGameStart();
    public abstract void OnUpdate();
    public abstract int OnGameEnd();

    protected int enc(int p)
    {
        return ( p * 2 ) - 9;
    }
    protected int dec(int p)
    {
        return ( p + 9 ) / 2;
    }

    protected float encf(float p)
    {
        return ( p * 2.0f ) - 9.0f;
    }
    
    protected float decf(float p)
    {
        return ( p + 9.0f ) / 2.0f;
    }
}
