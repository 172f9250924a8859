/*
 * Compares two sX data sets in three parts. The HlcBase XML documents are compared after both pass
 * through a document preparer, and the Cod and Par file lists each go through the same files
 * comparer. The preparer runs before the XML comparison so both documents are normalized the same
 * way.
 */
using System.Xml.Linq;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.Comparison.Api;
using Telririo.Tools.sX.Comparer.Comparison.Preparers;
using Telririo.Tools.sX.Comparer.Comparison.Result;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using System.Linq;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers
{
    public class SxaFilesComparer : ISxaFilesComparer
    {
        private readonly IDocumentPreparer _documentPreparer;
        private readonly IXDocumentComparer _xDocumentComparer;
        private readonly IFilesComparer _fileInfoComparer;

        /// <summary>
        /// Uses DefaultDocumentPreparer, which does nothing, so the XML documents are compared as
        /// given.
        /// </summary>
        public SxaFilesComparer(IXDocumentComparer xDocumentComparer, IFilesComparer fileInfoComparer)
            : this(new DefaultDocumentPreparer(), xDocumentComparer, fileInfoComparer)
        {
        }

        public SxaFilesComparer(IDocumentPreparer documentPreparer, IXDocumentComparer xDocumentComparer , IFilesComparer fileInfoComparer)
        {
            _documentPreparer = documentPreparer;
            _xDocumentComparer = xDocumentComparer;
            _fileInfoComparer = fileInfoComparer;
        }
        
        public ISxaFileCompareResult Compare(ISxFileData sourceSxa, ISxFileData targetSxa)
        {
            XDocument sourceHlcBase = sourceSxa.HlcBase;
            XDocument targetHlcBase = targetSxa.HlcBase;
            // Both sides are prepared, so any node the preparer adds exists on both sides and does
            // not show up as a difference.
            _documentPreparer.Prepare(sourceHlcBase);
            _documentPreparer.Prepare(targetHlcBase);

            // ToList makes the XML comparison run here and not when the result is first read.
            return new SxaFileCompareResult()
            {
                HlcBaseCompareResult = _xDocumentComparer.Compare(sourceHlcBase, targetHlcBase).ToList(),
                CodFilesCompareResult = _fileInfoComparer.Compare(sourceSxa.CodFiles, targetSxa.CodFiles),
                ParFilesCompareResult = _fileInfoComparer.Compare(sourceSxa.ParFiles, targetSxa.ParFiles)
            };
        }
    }
}
