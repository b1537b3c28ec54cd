using System.Collections.Generic;
using System.Linq;
using ToolControlGUI.Shared;
using ToolControlSystem.DisplayClasses;

namespace ToolControlGUI.Locations
{
    /// <summary>
    /// A node of a shown location tree.
    /// </summary>
    public class LocationTreeNode
    {
        public LocationTreeNode(LocationTreeDisplay location)
        {
            Location = location;
        }

        public LocationTreeDisplay Location { get; }

        public ObservableCollectionRange<LocationTreeNode> Children { get; } = new ObservableCollectionRange<LocationTreeNode>();

        public bool IsEnabled => Location.IsEnabled;

        public bool IsSelected { get; set; }
    }

    public static class TreeBuilder
    {
        /// <summary>
        /// The tree of the flat list: each item under the item of its parent, and items whose parent
        /// is not in the list at the root. Each node is enabled as its item is.
        /// </summary>
        public static ObservableCollectionRange<LocationTreeNode> BuildEnabledNodeTree<T>(List<T> items) where T : LocationTreeDisplay
        {
            Dictionary<int, LocationTreeNode> nodes = items.ToDictionary(i => i.Id, i => new LocationTreeNode(i));
            var rootNodes = new List<LocationTreeNode>();
            foreach (T item in items)
            {
                if (item.ParentId is int parentId && nodes.TryGetValue(parentId, out LocationTreeNode parent))
                    parent.Children.Add(nodes[item.Id]);
                else
                    rootNodes.Add(nodes[item.Id]);
            }
            var roots = new ObservableCollectionRange<LocationTreeNode>();
            roots.AddRange(rootNodes);
            return roots;
        }

        /// <summary>
        /// Every node of the trees, each before its children.
        /// </summary>
        public static IEnumerable<LocationTreeNode> AllNodes(IEnumerable<LocationTreeNode> roots) => roots.SelectMany(n => AllNodes(n.Children).Prepend(n));
    }
}
