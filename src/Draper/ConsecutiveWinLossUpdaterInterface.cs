/*
 * Records a win or a loss through two parameterless methods.
 */
namespace BravoNor.Draper
{
	public interface ConsecutiveWinLossUpdaterInterface
	{
		void RecordWin();

		void RecordLoss();
	}
}
