/*
 * Base class that adapts typed cell writers to ICellWriter. The object overload casts the value to
 * T, has the subclass build the cell, and then applies the column's alignment, so every cell built
 * on this path gets a justification. CanWrite accepts T itself and, when T is nullable, also its
 * underlying type.
 */
#region Using Directives

using System;
using DocumentFormat.OpenXml.Wordprocessing;
using Telririo.Common.PrintingX.Document.Elements;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

#endregion

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    public abstract class TableCellWriter<T> : ICellWriter
    {
        #region Public members: ICellWriter

        public abstract Cell CreateCell(T cellValue, TableColumnOptions options);

        /// <summary>
        /// A non-null value of an unrelated type makes the cast throw InvalidCastException. A null
        /// value casts only when T is a reference or nullable type.
        /// </summary>
        public Cell CreateCell(object value, TableColumnOptions options)
        {
            Cell cell = CreateCell((T)value, options);

            // Styling runs after the subclass builds the cell, so an alignment that the subclass
            // put on missing options (Right for numbers, Left for strings) is the one applied.
            AdaptCellStyle(cell, options);

            return cell;
        }

        private void AdaptCellStyle(Cell cell, TableColumnOptions tableColumnOptions)
        {
            var justification = DocumentElement.CreateNodeHierarchy<Paragraph, ParagraphProperties, Justification>(cell);
            justification.Val = GetJustification(tableColumnOptions.ContentAlignment);
        }

        /// <summary>
        /// An unset alignment, or a value outside the three listed cases, gives Center.
        /// </summary>
        private JustificationValues GetJustification(ContentAlignment? contentAlignment)
        {
            if (contentAlignment.HasValue)
            {
                switch (contentAlignment.Value)
                {
                    case ContentAlignment.Centered:
                        return JustificationValues.Center;
                    case ContentAlignment.Left:
                        return JustificationValues.Left;
                    case ContentAlignment.Right:
                        return JustificationValues.Right;
                }
            }

            return JustificationValues.Center;
        }

        /// <summary>
        /// Determines whether this instance can write the specified target type.
        /// </summary>
        /// <param name="targetType">Type of the target.</param>
        /// <returns><c>true</c> if this instance can write the specified target type; otherwise, <c>false</c>.</returns>
        public bool CanWrite(Type targetType)
        {
            // Example: with T = int? the underlying type is int, so CanWrite(typeof(int)) is true
            // here and CanWrite(typeof(int?)) is true through the final comparison. With T =
            // string there is no underlying type, and only typeof(string) matches.
            Type underlyingType = Nullable.GetUnderlyingType(typeof(T));
            if (underlyingType != null && underlyingType == targetType) return true;
            return typeof(T) == targetType;
        }

        #endregion Public members: ICellWriter
    }
}
