using System;
using System.Runtime.Serialization;
using ToolControlSystem.Enums;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// One entry of the event log
	/// </summary>
	[DataContract]
	public class WcfEventLog
	{
		[DataMember]
		public LogActions Action { get; set; }

		/// <summary>
		/// UTC time of the event
		/// </summary>
		[DataMember]
		public DateTime EventTime { get; set; }

		[DataMember]
		public int? EmployeeId { get; set; }

		[DataMember]
		public string Data { get; set; }

		[DataMember]
		public int LocationSourceID { get; set; }

		[DataMember]
		public int ParentSourceID { get; set; }

		[DataMember]
		public EventLogDataTypes DataType { get; set; }

		[DataMember]
		public int? DataIDIs { get; set; }
	}
}
