/*
 * Holds a group's fields for the service contract. Every property setter goes through Set, which
 * stores the value and notifies binders. When Name changes, Set also raises a second notice for
 * DisplayName, because DisplayName only mirrors Name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ToolControlSystem.Interfaces;

namespace ToolControlSystem.Wcf
{
	/// <summary>
	/// A group of employees; raises PropertyChanged on each edit.
	/// </summary>
	[DataContract]
	public class WcfGroup : INotifyPropertyChanged, IScreenObject
	{
		private int mId;
		private string mName;
		private int mHomeLocationId;
		private bool mDeactivated;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// -1 until the group is stored
		/// </summary>
		[DataMember]
		public int Id { get => mId; set => Set(ref mId, value); }

		[DataMember]
		public string Name { get => mName; set => Set(ref mName, value, nameof(DisplayName)); }

		[DataMember]
		public int HomeLocationId { get => mHomeLocationId; set => Set(ref mHomeLocationId, value); }

		[DataMember]
		public bool Deactivated { get => mDeactivated; set => Set(ref mDeactivated, value); }

		public string DisplayName => Name;

		/// <summary>
		/// CallerMemberName fills name with the property being set, e.g. "Name". There is no
		/// equality check, so assigning the current value still raises PropertyChanged, and the
		/// main notice always comes before the alsoChanged one.
		/// </summary>
		private void Set<T>(ref T field, T value, string alsoChanged = null, [CallerMemberName] string name = null)
		{
			field = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
			if (alsoChanged != null)
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(alsoChanged));
		}
	}
}
