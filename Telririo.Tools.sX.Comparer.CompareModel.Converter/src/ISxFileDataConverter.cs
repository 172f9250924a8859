/*
 * Declares the single operation that turns the files supplied by an ISxFileContentProvider into an
 * ISxFileData model.
 */
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter
{
    public interface ISxFileDataConverter
    {
        public ISxFileData Convert(ISxFileContentProvider sxFileContentProvider);
    }
}
