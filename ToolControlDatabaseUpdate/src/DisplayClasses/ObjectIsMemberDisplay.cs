using System;

namespace Database.DisplayClasses
{
    /// <summary>
    /// A row of a membership grid: an object and whether it is a member. Ticking or unticking calls
    /// the callback it was made with.
    /// </summary>
    public class ObjectIsMemberDisplay
    {
        private readonly Action mOnSelectionChanged;
        private bool mIsMember;

        public ObjectIsMemberDisplay(Action onSelectionChanged)
        {
            mOnSelectionChanged = onSelectionChanged;
        }

        public int ObjectId { get; set; }

        public string ObjectName { get; set; }

        /// <summary>
        /// False for rows the grid leaves out (deactivated objects).
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Whether the current employee may change the membership.
        /// </summary>
        public bool IsEnabled { get; set; }

        public bool IsMember
        {
            get => mIsMember;
            set
            {
                if (mIsMember != value)
                {
                    mIsMember = value;
                    mOnSelectionChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Sets the stored membership without calling back.
        /// </summary>
        internal void Load(bool isMember) => mIsMember = isMember;
    }
}
