using BravoNor.Core.Serialization;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// The JSON reader with each call's duration recorded for the automation timings.
	/// </summary>
	public class TimedJsonWrapper : JsonWrapper
	{
		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }

		public override object Deserialize(string json)
		{
			float startTime = TimeRecorder.GetCurrentTime();
			object result = base.Deserialize(json);
			TimeRecorder.RecordTime("Json/Deserialize", startTime);
			return result;
		}
	}
}
