using System;
using BravoNor.Engine.Data;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// The class serializer with each call's duration recorded under the type it handled. The
	/// generic calls go through these, so they are timed once.
	/// </summary>
	public class TimedJsonClassSerializationWrapper : JsonClassDeserializationWrapper
	{
		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }

		public override string Serialize(Type type, object value)
		{
			float startTime = TimeRecorder.GetCurrentTime();
			string json = base.Serialize(type, value);
			TimeRecorder.RecordTime("Json/Serialize/" + type.Name, startTime);
			return json;
		}

		public override string SerializePretty(Type type, object value)
		{
			float startTime = TimeRecorder.GetCurrentTime();
			string json = base.SerializePretty(type, value);
			TimeRecorder.RecordTime("Json/Serialize/" + type.Name, startTime);
			return json;
		}

		public override object Deserialize(Type type, string json)
		{
			float startTime = TimeRecorder.GetCurrentTime();
			object result = base.Deserialize(type, json);
			TimeRecorder.RecordTime("Json/Deserialize/" + type.Name, startTime);
			return result;
		}
	}
}
