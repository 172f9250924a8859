/*
 * Picks the writer that turns a cell value into a table Cell. A null value yields an empty string
 * cell written with TableColumnOptions.Default. Otherwise a writer set on the column wins if it
 * accepts the value's runtime type. Next the code tries a fixed table keyed by exact runtime type,
 * and any other type raises TelririoException. The table is static, so the same writer instances
 * serve every call.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Telririo.Common.ExceptionHandling;
using Telririo.Common.PrintingX.Document.Elements.Picture;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

#endregion

namespace Telririo.Common.PrintingX.Document.CellWriter
{
    internal static class TableCellFactory
    {
        /// <summary>
        /// Lookup uses value.GetType(), the exact runtime type, so subclasses of a listed type and
        /// unlisted types find no entry. Boxed int and double values reach writers typed int? and
        /// double?, whose casts accept them. The number writers here keep their default formats:
        /// the empty format prints integers in general form, and 0.00 prints 3.14159 as 3.14 (with
        /// the current culture's decimal separator).
        /// </summary>
        private static readonly Dictionary<Type, ICellWriter> TYPE_TO_CELL_WRITER_DICTIONARY = new Dictionary<Type, ICellWriter>
                                                                                               {
                                                                                                   {
                                                                                                       typeof(string),
                                                                                                       new TableCellWriterString<string>()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(int),
                                                                                                       new TableCellWriterNumber()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(int?),
                                                                                                       new TableCellWriterNumber()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(byte),
                                                                                                       new TableCellWriterNumber()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(short),
                                                                                                       new TableCellWriterNumber()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(double),
                                                                                                       new TableCellWriterFloatNumber()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(double?),
                                                                                                       new TableCellWriterFloatNumber()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(bool),
                                                                                                       new TableCellWriterBoolean()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(PictureDefinition),
                                                                                                       new PictureTableCellWriter()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(TextWithPictureDefinition),
                                                                                                       new TextWithPictureOnRightSideTableCellWriter()
                                                                                                   },
                                                                                                   {
                                                                                                       typeof(PictureDefinitionCollection),
                                                                                                       new PictureCollectionTableCellWriter()
                                                                                                   }
                                                                                               };

        public static Cell CreateTableCell(object value, TableColumnOptions options)
        {
            // A null value has no runtime type to look up, so it always becomes an empty string
            // cell, and the caller's options are not used for it.
            if (value == null) return new TableCellWriterString<string>().CreateCell(string.Empty, TableColumnOptions.Default);

            // The column writer takes precedence only when CanWrite accepts the runtime type;
            // otherwise lookup falls through to the table instead of failing. Example: a column
            // writer of type TableCellWriter<double?> and the value 2.5 give GetType() of double,
            // the underlying type of double?, so CanWrite returns true.
            if (options.ColumnCellWriter != null && options.ColumnCellWriter.CanWrite(value.GetType()))
            {
                return options.ColumnCellWriter.CreateCell(value, options);
            }

            // Writers from the table get the caller's options as they are. The number writers fill
            // in a missing alignment as Right, and the string writer fills it in as Left.
            if (TYPE_TO_CELL_WRITER_DICTIONARY.ContainsKey(value.GetType()))
            {
                return TYPE_TO_CELL_WRITER_DICTIONARY[value.GetType()].CreateCell(value, options);
            }

            // Reached for any non-null value whose type neither the column writer nor the table
            // handles, for example a long or a decimal.
            throw new TelririoException("No valid cell representation found for type " + value.GetType());
        }
    }
}
