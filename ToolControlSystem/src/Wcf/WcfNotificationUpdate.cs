using System.Runtime.Serialization;
using ToolControlSystem.Enums;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// A notification: the events at a source location that are sent to an employee or a group.
	/// Sent with Delete set, it removes the stored one.
	/// </summary>
	[DataContract]
	public class WcfNotificationUpdate
	{
		[DataMember]
		public int SourceLocationId { get; set; }

		/// <summary>
		/// The employee it goes to; null when it goes to a group
		/// </summary>
		[DataMember]
		public int? DestEmployeeId { get; set; }

		/// <summary>
		/// The group it goes to; null when it goes to an employee
		/// </summary>
		[DataMember]
		public int? DestGroupId { get; set; }

		[DataMember]
		public ToolStatuses[] EmailEvents { get; set; }

		[DataMember]
		public ToolStatuses[] TextEvents { get; set; }

		[DataMember]
		public bool Delete { get; set; }

		public bool SendText => TextEvents?.Length > 0;
	}
}
