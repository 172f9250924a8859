/*
 * Leaf of the metadata print tree: a property name with its source and target values, where a null
 * value is printed as a dash.
 */
namespace Telririo.Tools.sX.Comparer.Printing.Model.Report.Metadata
{
    internal class PrintProperty : IPrintItem
    {
        internal string Name { get; set; }
        internal string SourceValue { get; set; }
        internal string TargetValue { get; set; }

        public PrintProperty(string name, string sourceValue, string targetValue)
        {
            Name = name;
            SourceValue = sourceValue;
            TargetValue = targetValue;
        }
    }
}
