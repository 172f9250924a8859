/*
 * Builds the comparable snapshot of one sx file from a content provider. The HLC base is parsed as
 * XML, and the parameter files go through the parameter-file converter. The compiled logic and map
 * files are each hashed and have their metadata read. The four parts are then bundled into one
 * SxFileData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telririo.Framework.Files;
using Telririo.Shared.Files.Types.SxFiles.MetaFiles;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles;
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Providers;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter
{
    public class SxFileDataConverter : ISxFileDataConverter
    {
        private readonly IMetaFileHashCalculator _hashCalculator;
        private readonly IParFilesConverter _parFilesConverter;

        public SxFileDataConverter(IMetaFileHashCalculator hashCalculator, IParFilesConverter parFilesConverter)
        {
            _hashCalculator = hashCalculator;
            _parFilesConverter = parFilesConverter;
        }

        public ISxFileData Convert(ISxFileContentProvider sxFileContentProvider)
        {
            var hlcBaseXml = GetHlcBaseXml(sxFileContentProvider);

            // ToList forces the converter's lazy sequence now, so hashing and parsing errors
            // surface inside Convert rather than when the result is later enumerated.
            var parFiles = ConvertParFiles(sxFileContentProvider.GetParFiles()).ToList();
            var codFiles = ConvertFiles(sxFileContentProvider.GetCodFiles());
            var mapFiles = ConvertFiles(sxFileContentProvider.GetMapFiles());

            return new SxFileData(hlcBaseXml, parFiles, codFiles, mapFiles);
        }

        private static XDocument GetHlcBaseXml(ISxFileContentProvider sxFileContentProvider)
        {
            // Throws when the HLC base bytes are not well-formed XML, so the other files are not
            // converted in that case.
            return XDocument.Load(new MemoryStream(sxFileContentProvider.GetHlcBase().Data));
        }

        private IReadOnlyCollection<IFileInfo> ConvertFiles(IEnumerable<InMemoryFileWithMetadata> files)
        {
            // Materialized at once, giving one SxFileInfo per file in provider order.
            return files.Select(ConvertFileInfo).ToList();
        }

        private IFileInfo ConvertFileInfo(InMemoryFileWithMetadata fileWithMetadata)
        {
            // The hash covers the raw file bytes, so any content change alters it even when the
            // metadata stays the same.
            var fileHash = _hashCalculator.ComputeFileHash(fileWithMetadata.Data.Data);
            // Missing metadata (no meta file, or one without data) gives a null, and unreadable
            // metadata also gives a null from the serializer, so the file is still hashed and compared.
            var metaData = fileWithMetadata.Metadata?.IsAvailable != true ? null : SxMetaFileSerializer.Deserialize(fileWithMetadata.Metadata);
            return new SxFileInfo(fileWithMetadata.Data.FileName, fileHash, metaData);
        }

        private IEnumerable<IFileInfo> ConvertParFiles(IEnumerable<InMemoryFileWithMetadata> files)
        {
            return _parFilesConverter.Convert(files);
        }
    }
}
