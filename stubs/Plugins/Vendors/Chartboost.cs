// Stand-in for the Chartboost ads SDK's Unity binding (CBBinding). Plain: no ad network is reached.
namespace Chartboost
{
	public class CBBinding
	{
		public static void init()
		{
		}
	}
}
