using System.Collections.Generic;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// What an automation run has measured: durations by name, the times each milestone was
	/// reached, and how long the streaming audio copy took.
	/// </summary>
	public class AutomationServerData
	{
		public readonly Dictionary<string, List<float>> Timings = new Dictionary<string, List<float>>();

		public readonly Dictionary<TimingStep, List<float>> TimingSteps = new Dictionary<TimingStep, List<float>>();

		public float CopyStreamingAudioFromAssetBundleDuration;
	}
}
