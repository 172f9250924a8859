/*
 * Strips every bracketed segment from an XPath, so "/a[2]/b[@x='1']" becomes "/a/b".
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
    public class XPathIndexesRemover : IXPathIndexesRemover
    {
        public string RemoveAllIndexes(string differenceDetailXPath)
        {
            var returnString = differenceDetailXPath;
            const string pattern = @"\[.*?\]";
            var matches = Regex.Matches(differenceDetailXPath, pattern);

            // Removing matches from the last one backwards keeps the earlier indexes valid, since
            // each Remove only shifts the text after it.
            foreach (var match in matches.Cast<Capture>().OrderByDescending(c => c.Index))
            {
                returnString = returnString.Remove(match.Index, match.Length);
            }

            return returnString;
        }
    }
}
