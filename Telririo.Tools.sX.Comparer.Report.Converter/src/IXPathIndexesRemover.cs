/*
 * Contract that returns the given XPath string with all its indexes removed.
 */
namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public interface IXPathIndexesRemover
    {
        string RemoveAllIndexes(string differenceDetailXPath);
    }
}
