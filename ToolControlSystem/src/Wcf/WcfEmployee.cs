/*
 * Carries an employee's id and name to and from the service; LogInfo renders them as "Id = 3; Name
 * = Admin; ".
 */
using System.Runtime.Serialization;
using ToolControlSystem.Interfaces;

namespace ToolControlSystem.Wcf
{
	[DataContract]
	public class WcfEmployee : ILoggable
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		public string LogInfo() => $"Id = {Id}; Name = {Name}; ";
	}
}
