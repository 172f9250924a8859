/*
 * Marker shared by metadata categories and properties so one list holds both.
 */
namespace Telririo.Tools.sX.Comparer.Printing.Model.Report.Metadata
{
    internal interface IPrintItem
    {
    }
}
