using System;
using System.Collections.Generic;
using System.Linq;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.Wcf;

namespace Database.DisplayClasses
{
    /// <summary>
    /// A location of the tree with the one profile picked there. Profiles[0] is "none" (Id -1); picking
    /// another calls the callback it was made with.
    /// </summary>
    public class LocationTreeProfilePicker : LocationTreeDisplay
    {
        private readonly Action mOnSelectionChanged;
        private ProfileDisplay mSelectedProfile;

        public LocationTreeProfilePicker(WcfLocation location, List<ProfileDisplay> profiles, int selectedProfileId, Action onSelectionChanged)
            : base(location, -1)
        {
            Profiles = profiles;
            mSelectedProfile = profiles.FirstOrDefault(p => p.Id == selectedProfileId) ?? profiles[0];
            mOnSelectionChanged = onSelectionChanged;
        }

        public List<ProfileDisplay> Profiles { get; }

        public ProfileDisplay SelectedProfile
        {
            get => mSelectedProfile;
            set
            {
                if (value != null && value != mSelectedProfile)
                {
                    mSelectedProfile = value;
                    mOnSelectionChanged?.Invoke();
                }
            }
        }

        public List<LocationTreeProfilePicker> Children { get; set; } = new List<LocationTreeProfilePicker>();

        /// <summary>
        /// This location and every one below it.
        /// </summary>
        public IEnumerable<LocationTreeProfilePicker> Traverse() => Children.SelectMany(c => c.Traverse()).Prepend(this);
    }

    public class ProfileDisplay
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
