/*
 * Builds an immutable comparison tree node for a category whose state and difference count are
 * rolled up from its child categories and leaves at construction. Each public constructor funnels
 * into the full one. That constructor copies both inputs to lists, derives State and
 * DifferencesCount from them, then wraps any direct leaves in a nameless holder node placed first
 * among NestedCategories. Only IsExpanded can change afterwards, and changing it raises
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telririo.Tools.sX.Comparer.ReportModel.HlcBase;

namespace Telririo.Tools.sX.Comparer.ReportModel
{
    public class CategoryTreeNode : ICategoryTreeNode, INotifyPropertyChanged
    {
        private bool _isExpanded;
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual bool ShowDifferenceCount => DifferencesCount > 0;

        public CompareState State { get; }

        public string CategoryName { get; }

        public int DifferencesCount { get; }

        /// <summary>
        /// Stays empty except on the nameless holder node built by the private constructor, which
        /// carries a category's direct leaves.
        /// </summary>
        public IEnumerable<ILeafTreeNode> ParentCategoryLeafs { get; } = Array.Empty<ILeafTreeNode>();
        public IEnumerable<ICategoryTreeNode> NestedCategories { get; private set; } = Array.Empty<ICategoryTreeNode>();

        /// <summary>
        /// Direct leaves of a regular node count here through the holder node inserted into
        /// NestedCategories, so any node given leaves or nested categories reports true.
        /// </summary>
        public bool HasNestedItems => NestedCategories.Any() || ParentCategoryLeafs.Any();
        
        public bool IsExpanded
        {
            get => _isExpanded;
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one.
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public CategoryTreeNode(string categoryName) : this(categoryName, Enumerable.Empty<ICategoryTreeNode>())
        {}

        public CategoryTreeNode(string categoryName, IReadOnlyCollection<ILeafTreeNode> leaves) : this(categoryName, Enumerable.Empty<ICategoryTreeNode>(), leaves)
        { }

        public CategoryTreeNode(string categoryName, IEnumerable<ICategoryTreeNode> nestedCategories) : this(categoryName, nestedCategories, Enumerable.Empty<ILeafTreeNode>())
        { }


        public CategoryTreeNode(string categoryName, IEnumerable<ICategoryTreeNode> nestedCategories, IEnumerable<ILeafTreeNode> leaves)
        {
            // Materialized once so that the state, the count and the child list below each
            // enumerate the inputs without re-running deferred queries.
            var leafsList = leaves.ToList();
            var nestedCategoriesList = nestedCategories.ToList();
            
            IsExpanded = false;
            CategoryName = categoryName;
            State = CalculateState(nestedCategoriesList, leafsList);
            DifferencesCount = SumDifferencesCount(nestedCategoriesList, leafsList);
            InitNestedCategories(leafsList, nestedCategoriesList);
        }

        /// <summary>
        /// Used by subclasses that know only a count: zero gives Unchanged, any other value gives
        /// Changed, and no children are attached.
        /// </summary>
        protected CategoryTreeNode(string categoryName, int differencesCount)
        {
            CategoryName = categoryName;
            State = differencesCount == 0 ? CompareState.Unchanged : CompareState.Changed;
            IsExpanded = false;
            DifferencesCount = differencesCount;
        }

        /// <summary>
        /// Holder for a category's direct leaves; its name is empty, its count zero and its state
        /// Changed, fixed here rather than derived from the leaves, since the parent has already
        /// totalled those leaves itself.
        /// </summary>
        private CategoryTreeNode(IEnumerable<ILeafTreeNode> parentCategoryLeafs) 
        {
            CategoryName = string.Empty;
            State = CompareState.Changed;
            DifferencesCount = 0;
            NestedCategories = Array.Empty<ICategoryTreeNode>();
            ParentCategoryLeafs = parentCategoryLeafs;
        }
      

        protected static int SumDifferencesCount(IEnumerable<ICategoryTreeNode> nestedCategoriesList, IEnumerable<ILeafTreeNode> leaves)
        {
            return nestedCategoriesList.Sum(c => c.DifferencesCount) + leaves.Sum(l => l.DifferencesCount);
        }

        

        private void InitNestedCategories(IReadOnlyCollection<ILeafTreeNode> leaves, List<ICategoryTreeNode> nestedCategoriesList)
        {
            if (leaves.Any())
            {
                var collection = nestedCategoriesList.ToList();
                // Leaves go first, ahead of nested categories: children [A, B] plus some leaves
                // become [holder, A, B].
                collection.Insert(0, new CategoryTreeNode(leaves));
                NestedCategories = collection;
            }
            else
            {
                NestedCategories = nestedCategoriesList;
            }
        }

        private static CompareState CalculateState(IEnumerable<ICategoryTreeNode> nestedCategories, IEnumerable<ILeafTreeNode> leaves)
        {
            // Distinct states of all direct children; for example {Added, Added} reduces to
            // {Added} and yields Added, while {Added, Unchanged} fails every check below and
            // yields Changed.
            var states = nestedCategories.Select(c => c.State).Concat(leaves.Select(l => l.State)).Distinct().ToList();

            // A node with no children at all counts as Unchanged.
            if (!states.Any())
            {
                return CompareState.Unchanged;
            }

            if (states.All(s => s == CompareState.Added))
            {
                return CompareState.Added;
            }

            if (states.All(s => s == CompareState.Removed))
            {
                return CompareState.Removed;
            }

            if (states.All(s => s == CompareState.Unchanged))
            {
                return CompareState.Unchanged;
            }

            return CompareState.Changed;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
