// A stand-in for Unity's UnityScript runtime (it is not the runtime): the one built-in that the game calls.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(int value) { return value; }
	}
}
