namespace Telririo.Common.PrintingX.Conversion
{
    /// <summary>
    /// Converts a source value into its report representation.
    /// </summary>
    public interface IConverter<in TSource, out TTarget>
    {
        /// <summary>
        /// Converts the specified chart value to the <typeparamref name="TTarget"/> representation.
        /// </summary>
        /// <param name="source">The chart value.</param>
        /// <returns>The report representation of the <typeparamref name="TSource"/> value.</returns>
        TTarget Convert(TSource source);
    }
}
