using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// Records durations and milestones into the shared AutomationServerData, on the real-time
	/// clock, so JSON work on any thread can be timed too.
	/// </summary>
	public class AutomationTimeRecorderImpl : AutomationTimeRecorder
	{
		[Inject]
		public AutomationServerData AutomationServerData { private get; set; }

		public void RecordTransitionTime(ScreenRequest request, float startTime)
		{
			RecordTime("Transition/" + (request != null ? request.Name : "None"), startTime);
		}

		public void RecordTime(string name, float startTime)
		{
			Add(AutomationServerData.Timings, name, GetCurrentTime() - startTime);
		}

		public void RecordTimingStep(TimingStep step)
		{
			Add(AutomationServerData.TimingSteps, step, GetCurrentTime());
		}

		public float GetCurrentTime()
		{
			return Time.realtimeSinceStartup;
		}

		private static void Add<T>(Dictionary<T, List<float>> records, T key, float value)
		{
			lock (records)
			{
				List<float> values;
				if (!records.TryGetValue(key, out values))
				{
					values = new List<float>();
					records[key] = values;
				}
				values.Add(value);
			}
		}
	}
}
