using System.Runtime.Serialization;
using ToolControlSystem.Interfaces;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// Enterprise service parameters
	/// </summary>
	[DataContract]
	public class WcfServiceParameters : ILoggable
	{
		[DataMember]
		public SmtpParameters SmtpParams { get; set; }

		public string LogInfo() => $"SmtpParams = {SmtpParams?.Host}:{SmtpParams?.Port} from {SmtpParams?.Sender}; ";
	}

	/// <summary>
	/// Mail server the service sends notifications through
	/// </summary>
	[DataContract]
	public class SmtpParameters
	{
		[DataMember]
		public string Host { get; set; }

		[DataMember]
		public int Port { get; set; }

		[DataMember]
		public string Sender { get; set; }
	}
}
