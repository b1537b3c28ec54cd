using System;
using System.Runtime.Serialization;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// Asks for the attachments of one object
	/// </summary>
	[DataContract]
	public class WcfAttachmentInfoTransferRequest
	{
		public enum ObjectTypes
		{
			Group
		}

		[DataMember]
		public ObjectTypes ObjectType { get; set; }

		[DataMember]
		public int ObjectId { get; set; }
	}

	/// <summary>
	/// A file attached to an object
	/// </summary>
	[DataContract]
	public class WcfAttachmentInfo
	{
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Size in bytes
		/// </summary>
		[DataMember]
		public long Size { get; set; }

		[DataMember]
		public DateTime Added { get; set; }
	}
}
