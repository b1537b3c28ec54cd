using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// A change of a group. LocationProfiles and Employees, when set, are the whole new set; null
	/// leaves them as they are.
	/// </summary>
	[DataContract]
	public class WcfGroupUpdate
	{
		/// <summary>
		/// The group row; Id -1 stores a new group
		/// </summary>
		[DataMember]
		public WcfGroup Group { get; set; }

		[DataMember]
		public List<WcfProfileRelation> LocationProfiles { get; set; }

		/// <summary>
		/// Ids of the member employees
		/// </summary>
		[DataMember]
		public List<int> Employees { get; set; }
	}

	/// <summary>
	/// The profile (ProfileID) a group holds at a location (TargetID)
	/// </summary>
	[DataContract]
	public class WcfProfileRelation
	{
		[DataMember]
		public int TargetID { get; set; }

		[DataMember]
		public int ProfileID { get; set; }
	}
}
