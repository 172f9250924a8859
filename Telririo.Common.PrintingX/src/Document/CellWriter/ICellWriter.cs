using System;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    /// <summary>
    /// A writer that builds a table cell for values of the types it accepts.
    /// </summary>
    public interface ICellWriter
    {
        /// <summary>
        /// Creates the proper <see cref="DocumentFormat.OpenXml.Wordprocessing.TableCell"/>, based on the given cell value.
        /// </summary>
        /// <param name="value">The cell value.</param>
        /// <param name="options">The column options.</param>
        /// <returns>Resulting <see cref="DocumentFormat.OpenXml.Wordprocessing.TableCell"/></returns>
        Cell CreateCell(object value, TableColumnOptions options);

        /// <summary>
        /// Determines whether this instance can write the specified target type.
        /// </summary>
        /// <param name="targetType">Type of the target.</param>
        /// <returns><c>true</c> if this instance can write the specified target type; otherwise, <c>false</c>.</returns>
        bool CanWrite(Type targetType);
    }
}
