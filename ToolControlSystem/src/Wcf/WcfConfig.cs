using System.Runtime.Serialization;
using ToolControlSystem.Interfaces;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// Device configuration from Enterprise; no setting of it is read in this program.
	/// </summary>
	[DataContract]
	public class WcfConfig : ILoggable
	{
		public string LogInfo() => nameof(WcfConfig) + "; ";
	}

	/// <summary>
	/// Tool status type for status display LEDs; no field of it is read in this program.
	/// </summary>
	[DataContract]
	public class WcfStatusType : ILoggable
	{
		public string LogInfo() => nameof(WcfStatusType) + "; ";
	}
}
