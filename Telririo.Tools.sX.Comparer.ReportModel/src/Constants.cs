/*
 * Holds the placeholder text that leaf nodes show for empty values.
 */
namespace Telririo.Tools.sX.Comparer.ReportModel
{
    internal class Constants
    {
        internal const string FALLBACK_VALUE = @"-";
    }
}
