using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GuiShared.ViewModels
{
    /// <summary>
    /// Base of view models: raises PropertyChanged, and follows the changes of other objects.
    /// </summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        private readonly Dictionary<INotifyPropertyChanged, PropertyChangedEventHandler> mHandlers = new Dictionary<INotifyPropertyChanged, PropertyChangedEventHandler>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Calls onChange on each property change of source, until RemovePropertyChangeHandler.
        /// </summary>
        protected void AddPropertyChangeHandler(INotifyPropertyChanged source, Action onChange)
        {
            RemovePropertyChangeHandler(source);
            PropertyChangedEventHandler handler = (sender, e) => onChange();
            mHandlers.Add(source, handler);
            source.PropertyChanged += handler;
        }

        protected void RemovePropertyChangeHandler(INotifyPropertyChanged source)
        {
            if (mHandlers.Remove(source, out PropertyChangedEventHandler handler))
            {
                source.PropertyChanged -= handler;
            }
        }
    }
}
