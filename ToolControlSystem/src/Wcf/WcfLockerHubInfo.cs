using System.Runtime.Serialization;
using System.Text;
using ToolControlSystem.Interfaces;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// Information for a Hub returned by Wcf service
	/// </summary>
	[DataContract]
	public class WcfLockerHubInfo : ILoggable
	{
		/// <summary>
		/// Current locstion Hub belon
		/// </summary>
		[DataMember]
		public WcfLocation DeviceLocation { get; set; }

		/// <summary>
		/// Contact information for location
		/// </summary>
		[DataMember]
		public WcfEmployee ContactEmployee { get; set; }

		/// <summary>
		/// Enterprise service parameters
		/// </summary>
		[DataMember]
		public WcfServiceParameters ServiceParameters { get; set; }

		/// <summary>
		/// Device configurations from Enterprise
		/// </summary>
		[DataMember]
		public WcfConfig DeviceConfig { get; set; }

		/// <summary>
		/// Title for user defined field 1
		/// </summary>
		[DataMember]
		public string UserDefinedFieldTitle01 { get; set; }

		/// <summary>
		/// Title for user defined field 2
		/// </summary>
		[DataMember]
		public string UserDefinedFieldTitle02 { get; set; }

		/// <summary>
		/// Collection of tool status types and colors for using with color-coded tool status display LEDs
		/// </summary>
		[DataMember]
		public WcfStatusType[] StatusTypes { get; set; }

		/// <summary>
		/// Overdue limit in minutes for issued tools. A value type, so an absent member
		/// deserializes as 0, not null.
		/// </summary>
		[DataMember]
		public int IssuedToolsPastDueTimeMinutes { get; set; }

		/// <summary>
		/// Builds one line per member, then one line per status type, for logging. Null members or
		/// status entries print as empty text instead of throwing.
		/// </summary>
		public string LogInfo()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine($"DeviceLocation = {DeviceLocation?.LogInfo()}; ");
			sb.AppendLine($"ContactEmployee = {ContactEmployee?.LogInfo()}; ");
			sb.AppendLine($"ServiceParameters = {ServiceParameters?.LogInfo()}; ");
			sb.AppendLine($"DeviceConfig = {DeviceConfig?.LogInfo()}; ");
			sb.AppendLine($"UserDefinedFieldTitle01 = {UserDefinedFieldTitle01}; ");
			sb.AppendLine($"UserDefinedFieldTitle02 = {UserDefinedFieldTitle02}; ");
			// nameof keeps the label in step if this property is renamed.
			sb.AppendLine($"{nameof(IssuedToolsPastDueTimeMinutes)} = {IssuedToolsPastDueTimeMinutes}; ");

			// A missing status array adds no lines at all.
			if (StatusTypes != null)
			{
				foreach (WcfStatusType s in StatusTypes)
				{
					// A null entry still appends an empty line, so the line count matches the
					// array length.
					sb.AppendLine(s?.LogInfo());
				}
			}

			return sb.ToString();
		}
	}
}
