using System.Windows;

namespace Telririo.Tools.sX.Comparer.Wpf.Converters
{
    /// <summary>
    /// Sets the value of the connected binding according to if the collection is empty or not
    /// </summary>
    public class CollectionToVisibilityConverter : GenericCollectionConverter<Visibility>
    {
        /// <summary>
        /// A non-empty collection is Visible and an empty one is Collapsed, so the element takes no
        /// layout space.
        /// </summary>
        public CollectionToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed)
        {

        }
    }
}
