using UnityEngine;

public class WaysToCrash : MonoBehaviour
{
	private int Zero;

	/// <summary>
	/// Integer division by the zero field throws DivideByZeroException, giving a deliberate test
	/// crash.
	/// </summary>
	public void DivideByZero()
	{
		Debug.LogWarning("DivideByZero called");

		int result = 42 / Zero; // Always crashes

		// Make sure compiler thinks result is used (note: this code never executes)
		Zero = result * 0;

		Debug.LogWarning("DivideByZero should never get here");
	}
}
