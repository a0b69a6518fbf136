/// <summary>
/// Base contract for the HP, max HP, refill, attack and defense values that monster and team models
/// provide.
/// </summary>
public abstract class AbstractBasicGameParam
{
		public abstract int GetHP();
		public abstract int GetHPMax();
		public abstract void FullHP();

		public abstract int GetAttackPoint();
		
		public abstract int GetDefensePoint();
}
