/*
 * Holds mutable match flags. PvP versus PvE can be switched either way, while the test flag can
 * only be set, never cleared, once SetToTestMatch is called.
 */
namespace BravoNor
{
	public class MatchType
	{
		private bool IsMatchPvp;
		private bool IsTestMatch;

		public virtual bool IsPvp()
		{
			return IsMatchPvp;
		}

		public void SetToPvpMatch()
		{
			IsMatchPvp = true;
		}

		public void SetToPveMatch()
		{
			IsMatchPvp = false;
		}

	    public void SetToTestMatch()
	    {
	        IsTestMatch = true;
        }

	    public bool IsTest()
	    {
	        return IsTestMatch;
	    }
	}
}
