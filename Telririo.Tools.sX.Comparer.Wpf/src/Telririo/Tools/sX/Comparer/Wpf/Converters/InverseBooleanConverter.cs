namespace Telririo.Tools.sX.Comparer.Wpf.Converters
{
    /// <summary>
    /// Switches between true and false
    /// </summary>
    public class InverseBooleanConverter : GenericBooleanConverter<bool>
    {
        /// <summary>
        /// True maps to false. False, null and non-bool values map to true.
        /// </summary>
        public InverseBooleanConverter() : base(false, true)
        {
        }
    }
}
