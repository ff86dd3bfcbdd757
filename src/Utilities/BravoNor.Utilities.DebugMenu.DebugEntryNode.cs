using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// The base menu tree node. Children are drawn beneath it, and Depth and Parent are set by
    /// whoever builds the tree.
    /// </summary>
    public class DebugEntryNode
    {
        /// <summary>
        /// Creates a root-level debug node.
        /// </summary>
        public DebugEntryNode()
        {
            Children = new List<DebugEntryNode>();
        }

        /// <summary>
        /// Creates a child debug node.
        /// </summary>
        /// <param name="parent"></param>
        public DebugEntryNode(DebugEntryNode parent)
        {
            Parent = parent;
            Children = new List<DebugEntryNode>();
        }

        /// <summary>
        /// Gets the parent of this debug node.
        /// </summary>
        public DebugEntryNode Parent { get; set; }

        /// <summary>
        /// Gets the children of this debug node.
        /// </summary>
        public List<DebugEntryNode> Children { get; private set; }

        /// <summary>
        /// Gets the name of this node.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Gets the depth of this node (measured from root, where root == 0).
        /// </summary>
        public int Depth { get; set; }
        
        /// <summary>
        /// Gets whether this node has children (i.e. isn't a leaf node).
        /// </summary>
        public bool IsLeaf { get { return Children.Count == 0; } }
        
        /// <summary>
        /// A scroll position kept per node, so each submenu keeps its own scroll offset.
        /// </summary>
        public Vector2 ChildrenScrollPos { get; set; }
        
        public bool MatchedName(string otherName)
        {
            return (otherName == Name);
        }
        
        /// <summary>
        /// Walk this node backwards up the hierarchy, collecting a list of indices that navigates back down to here.
        /// </summary>
        /// <returns>The list of indices that navigates to this node.</returns>
        public List<int> UnwindCoordinates()
        {
            var coordinates = new List<int>();
            // The last parent we encountered is always the root of the debug tree, so it won't have a parent.
            var current = this;
            // IndexOf uses reference equality and returns -1 if this node is missing from its
            // parent's Children. Example: root → child 2 → child 1 gives [0, 2, 1].
            while (current.Parent != null)
            {
                coordinates.Add(current.Parent.Children.IndexOf(current));
                current = current.Parent;
            }
            // Append a zero, since the root wouldn't appear as a child
            coordinates.Add(0);
            coordinates.Reverse();
            return coordinates;
        }

        /// <summary>
        /// A virtual function so that derived classes can draw whatever they want for their nodes.
        /// A return of <c>true</c> informs the debug renderer not to draw any children.
        /// </summary>
        /// <param name="active">Whether this node is a parent of the active selection.</param>
        /// <returns><c>true</c> if this node doesn't want to expand to show children, <c>false</c> otherwise.</returns>
        public virtual bool Draw(bool active)
        {
            return GUILayout.Button(FormattedName(active), GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight));
        }

        /// <summary>
        /// A virtual function for drawing whatever controls are relevant for this node.
        /// </summary>
        public virtual void DrawControls()
        {
        }

        /// <summary>
        /// Returns the "displayed" name based on whether this node is active or not.
        /// </summary>
        /// <param name="active">If this node is active or not.</param>
        /// <returns>The string to be used as the display name.</returns>
        protected string FormattedName(bool active)
        {
            // Name must not be null here, or ToUpper throws.
            return active ? (Name.ToUpper() + " =>") : Name;
        }

        /// <summary>
        /// Returns the "default" display name that matches the node. This name will be used as the
        /// key inside of the name/node debug dictionary.
        /// </summary>
        /// <remarks>There are examples in the actual code base where the dictionary's key and a node's name
        /// are different, so the keys won't always be identical to the names.</remarks>
        /// <returns>A string representing the name (not, necessarily, the same as the display name).</returns>
        public virtual string GetDisplayName()
        {
            return Name;
        }
    }
}
