/// <summary>
/// Holds one monster's evolution target id and five required ids as get and set pairs, where NONE
/// (0) marks an empty slot. Each field starts at 0, so a new instance reads NONE everywhere until a
/// setter runs. The target uses getEvolveTo while the requirements use GetEvolveNeed1 to
/// GetEvolveNeed5. Nothing here checks the values that are set.
/// </summary>
public class MonsterEvolveInfo
{
    public const int NONE = 0;
    private int evolveTo;
    private int evolveNeed1;
    private int evolveNeed2;
    private int evolveNeed3;
    private int evolveNeed4;
    private int evolveNeed5;

    public MonsterEvolveInfo()
    {
    }

    public int getEvolveTo()
    {
        return this.evolveTo;
    }

    public void setEvolveTo(int id)
    {
        this.evolveTo = id;
    }

    public int GetEvolveNeed1()
    {
        return this.evolveNeed1;
    }

    public void setEvolveNeed1(int id)
    {
        this.evolveNeed1 = id;
    }

    public int GetEvolveNeed2()
    {
        return this.evolveNeed2;
    }

    public void setEvolveNeed2(int id)
    {
        this.evolveNeed2 = id;
    }

    public int GetEvolveNeed3()
    {
        return this.evolveNeed3;
    }

    public void setEvolveNeed3(int id)
    {
        this.evolveNeed3 = id;
    }

    public int GetEvolveNeed4()
    {
        return this.evolveNeed4;
    }

    public void setEvolveNeed4(int id)
    {
        this.evolveNeed4 = id;
    }

    public int GetEvolveNeed5()
    {
        return this.evolveNeed5;
    }

    public void setEvolveNeed5(int id)
    {
        this.evolveNeed5 = id;
    }
}
