using System;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
    /// <summary>
    /// Interface for a service, that writes a legend item value to a run.
    /// </summary>
    /// <typeparam name="T">Type of the legend item value.</typeparam>
    public interface ILegendItemWriter<T>
    {
        /// <summary>
        /// Writes the value <paramref name="value"/> to the target run <paramref name="targetRun"/>.
        /// </summary>
        /// <param name="value">The value to write. Not <c>null</c>.</param>
        /// <param name="targetRun">The target run to write into. Not <c>null</c>.</param>
        void WriteToRun(T value, Run targetRun);
    }
}
