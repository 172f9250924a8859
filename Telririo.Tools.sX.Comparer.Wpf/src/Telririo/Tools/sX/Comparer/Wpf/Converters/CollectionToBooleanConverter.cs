namespace Telririo.Tools.sX.Comparer.Wpf.Converters
{
    /// <summary>
    /// Sets the value of the connected binding according to if the collection is empty or not
    /// </summary>
    public class CollectionToBooleanConverter : GenericCollectionConverter<bool>
    {
        /// <summary>
        /// A non-empty collection gives true and an empty one gives false.
        /// </summary>
        public CollectionToBooleanConverter() : base(true, false)
        {

        }
    }
}
