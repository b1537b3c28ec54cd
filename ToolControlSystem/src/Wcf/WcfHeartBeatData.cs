using System;
using System.Runtime.Serialization;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// Service heart beat from Server
	/// </summary>
	[DataContract]
	public class WcfHeartBeatData
	{
		/// <summary>
		/// Current ese version of Service
		/// </summary>
		[DataMember]
		public string SoftwareVersion { get; set; }

		/// <summary>
		/// Current  time on Service
		/// </summary>
		[DataMember]
		public DateTime ServiceTime { get; set; }

		/// <summary>
		/// Set this coy to true if device time to be sync with Service current time
		/// </summary>
		[DataMember]
		public bool SynchronizeTime { get; set; }
	}
}
