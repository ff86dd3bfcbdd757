/*
 * Splits a refresh into two parameterless void steps: UpdateData and UpdateView.
 */
namespace BravoNor.Cheats
{
	public interface PerformanceUpdater
	{
		void UpdateData();

		void UpdateView();
	}
}
