using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ToolControlGUI.Shared
{
    /// <summary>
    /// Base of the view models of grids with column filters. A column's filter is set through the
    /// indexer, keyed by the property the column shows (bound as [PropertyName]); an item passes
    /// FilterPredicate when the text of each filtered property contains its filter, ignoring case.
    /// </summary>
    public abstract class AbstractFilteredDataGridColumns : INotifyPropertyChanged
    {
        private readonly Dictionary<string, string> mColumnFilters = new Dictionary<string, string>();
        protected IDisplayManagerInfo mInfo;

        protected AbstractFilteredDataGridColumns(IDisplayManagerInfo info)
        {
            mInfo = info;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string this[string column]
        {
            get => mColumnFilters.TryGetValue(column, out string filter) ? filter : null;
            set
            {
                mColumnFilters[column] = value;
                OnPropertyChanged("Item[]");
                OnFilterRefresh();
            }
        }

        public bool FilterPredicate(object item) => mColumnFilters.Where(f => !string.IsNullOrEmpty(f.Value))
            .All(f => (item.GetType().GetProperty(f.Key)?.GetValue(item)?.ToString() ?? "").Contains(f.Value, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Applies changed filters to the grid's view.
        /// </summary>
        protected abstract void OnFilterRefresh();

        protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Drops the column filters.
        /// </summary>
        public virtual void Dispose()
        {
            mColumnFilters.Clear();
        }
    }
}
