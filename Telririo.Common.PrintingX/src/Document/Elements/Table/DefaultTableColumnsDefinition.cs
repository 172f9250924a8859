using System.Collections.Generic;
using System.Linq;
using Telririo.Common.PrintingX.Document.Elements.Table.Column;

namespace Telririo.Common.PrintingX.Document.Elements.Table
{
    /// <summary>
    /// A table with column definitions only
    /// Any data can be added later on.
    /// </summary>
    public class DefaultTableColumnsDefinition : TableColumns
    {
        /// <summary>
        /// Indicates whether to use vertical header text (vertical header text = text is displayed vertically) 
        /// or to use the normal text direction (cell width increases with text width).
        /// </summary>
        public bool UseVerticalHeaderText
        {
            get => _useVerticalHeader;
            set => _useVerticalHeader = value;
        }

        private readonly ICollection<object> _headerDataValues;

        /// <summary>
        /// Each argument becomes the header data of one column, in the order given. Passing null
        /// instead of an array throws here.
        /// </summary>
        public DefaultTableColumnsDefinition(params object[] headersData)
        {
            _headerDataValues = headersData.ToList();
        }

        /// <summary>
        /// Columns are created lazily, one per header value, with no per-column options.
        /// </summary>
        protected override IEnumerable<TableColumn> SetupTableColumns()
        {
            foreach (var v in _headerDataValues)
                yield return CreateColumn(v, null);
        }
    }
}
