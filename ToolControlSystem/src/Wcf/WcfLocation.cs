using System.Runtime.Serialization;
using ToolControlSystem.Enums;
using ToolControlSystem.Interfaces;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// A location of the location tree
	/// </summary>
	[DataContract]
	public class WcfLocation : ILoggable
	{
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// Parent in the location tree; null for the root
		/// </summary>
		[DataMember]
		public int? ParentId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public LocationTypes LocationType { get; set; }

		public string LogInfo() => $"Id = {Id}; ParentId = {ParentId}; Name = {Name}; LocationType = {LocationType}; ";
	}
}
