using System;
using System.ComponentModel;
using System.Windows.Media;
using ToolControlGUI.AdminClient;

namespace ToolControlGUI.Shared
{
    /// <summary>
    /// The header card of a main editor: the selected object's name and picture. It changes nothing,
    /// so it raises neither Changed nor ConflictingUpdate.
    /// </summary>
    public abstract class AbstractIdCard : INotifyPropertyChanged, IObjectEditorSubUI
    {
        protected IDisplayManagerInfo mInfo;

        protected AbstractIdCard(IDisplayManagerInfo info)
        {
            mInfo = info;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event Action Changed;
        public event Action ConflictingUpdate;

        public abstract string DisplayName { get; }

        public abstract string SubName { get; }

        public ImageSource Image => GetImage();

        public ImageSource MiniImage => GetMiniImage();

        protected abstract ImageSource GetImage();

        protected abstract ImageSource GetMiniImage();

        protected abstract void ChangeSelection(int id);

        protected abstract void CreateNew(int homeLocationId);

        void IObjectEditorSubUI.ChangeSelection(int id, bool[] permissions)
        {
            ChangeSelection(id);
            OnPropertyChanged(nameof(DisplayName));
        }

        void IObjectEditorSubUI.CreateNew(int homeLocationId, bool[] permissions)
        {
            CreateNew(homeLocationId);
            OnPropertyChanged(nameof(DisplayName));
        }

        protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Lets go of the views bound to it.
        /// </summary>
        public void Dispose() => PropertyChanged = null;
    }
}
