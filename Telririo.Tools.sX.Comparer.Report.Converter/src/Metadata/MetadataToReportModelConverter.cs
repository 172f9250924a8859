/*
 * Builds report metadata that sets a source side against a target side. Convert gathers up to four
 * level-1 categories, for cod, par and map files and for the controller configuration. Each file
 * category holds one level-2 entry per file name, whose three level-3 properties show source and
 * target modification date, editor and version. The controller category holds those three
 * properties directly at level 2. A category with nothing on either side is left out rather than
 * added empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Metadata;
namespace Telririo.Tools.sX.Comparer.Report.Converter.Metadata
{
    public class MetadataToReportModelConverter : IMetadataToReportModelConverter
    {
        public ReportModel.Metadata.Metadata Convert(
            (IntersectionInfo, ISxFileData) source,
            (IntersectionInfo, ISxFileData) target)
        {
            // Deconstructing the tuples splits each side into intersection info, used only for the
            // controller category, and file data, used for the three file categories.
            var (sourceIntersectionInfo, sourceFileData) = source;
            var (targetIntersectionInfo, targetFileData) = target;
            // Categories are added in a fixed order (cod, par, map, controller), and each null
            // result is skipped. When nothing is present, the metadata gets an empty list, not
            // null.
            var categories = new List<ICategory>();
            var codFilesCategory = CreateCodFilesCategory(sourceFileData, targetFileData);
            if (codFilesCategory != null)
            {
                categories.Add(codFilesCategory);
            }
            var parFilesCategory = CreateParFilesCategory(sourceFileData, targetFileData);
            if (parFilesCategory != null)
            {
                categories.Add(parFilesCategory);
            }
            var mapFilesCategory = CreateMapFilesCategory(sourceFileData, targetFileData);
            if (mapFilesCategory != null)
            {
                categories.Add(mapFilesCategory);
            }
            var controllerCategory = CreateControllerCategory(sourceIntersectionInfo, targetIntersectionInfo);
            if (controllerCategory != null)
            {
                categories.Add(controllerCategory);
            }
            return new ReportModel.Metadata.Metadata
            {
                Categories = categories
            };
        }

        private static ICategory CreateCodFilesCategory(ISxFileData source, ISxFileData target)
        {
            // ToList runs the lazy file enumeration once, so Any and the Category constructor
            // don't rerun it. With no cod files on either side, the category is dropped.
            var codFilesCategories = CreateFilesCategories(source.CodFiles, target.CodFiles).ToList();
            if (!codFilesCategories.Any())
            {
                return null;
            }
            return new Category(Localization.Resources.Resources.Report_codFile, 1, codFilesCategories);
        }

        private static ICategory CreateParFilesCategory(ISxFileData source, ISxFileData target)
        {
            var parFilesCategories = CreateFilesCategories(source.ParFiles, target.ParFiles).ToList();
            if (!parFilesCategories.Any())
            {
                return null;
            }
            return new Category(Localization.Resources.Resources.Report_parFiles, 1, parFilesCategories);
        }

        private static ICategory CreateMapFilesCategory(ISxFileData source, ISxFileData target)
        {
            var mapFilesCategories = CreateFilesCategories(source.MapFiles, target.MapFiles).ToList();
            if (!mapFilesCategories.Any())
            {
                return null;
            }
            return new Category(Localization.Resources.Resources.Report_mapFile, 1, mapFilesCategories);
        }

        private static ICategory CreateControllerCategory(IntersectionInfo sourceInfo, IntersectionInfo targetInfo)
        {
            // The category is dropped only when both sides are missing. With one side null it is
            // still built, and that side's property values come out null.
            if (sourceInfo == null && targetInfo == null)
            {
                return null;
            }

            // Properties sit at level 2 here, directly under the level-1 category, whereas file
            // properties sit at level 3 beneath a level-2 file category.
            const byte level = 2;
            return new Category(Localization.Resources.Resources.Report_configuration, 1,
                CreateMetadataProps(sourceInfo, targetInfo, level).ToList());
        }

        /// <summary>
        /// Yields one level-2 category per file name in three passes: names on both sides, then
        /// names only in source, then names only in target. All names are matched ordinally,
        /// ignoring case. Example: source [A.cod, b.cod] and target [B.COD, c.cod] yield b.cod
        /// pairing both files, then A.cod with null target values, then c.cod with null source
        /// values.
        /// </summary>
        private static IEnumerable<Category> CreateFilesCategories(
            IReadOnlyCollection<IFileInfo> sourceFiles,
            IReadOnlyCollection<IFileInfo> targetFiles)
        {
            // Intersect returns distinct names in source order and spelling, so a name repeated on
            // one side yields a single paired category.
            var sameFileNames = sourceFiles
                               .Select(file => file.FileName)
                               .Intersect(targetFiles.Select(file => file.FileName), StringComparer.OrdinalIgnoreCase)
                               .ToList();
            foreach (var sameFileName in sameFileNames)
            {
                // First picks the earliest file with that name on each side. It finds one on both
                // sides because the name came from the intersection of both lists.
                var sourceFile = sourceFiles.First(file => file.FileName.Equals(sameFileName, StringComparison.OrdinalIgnoreCase));
                var targetFile = targetFiles.First(file => file.FileName.Equals(sameFileName, StringComparison.OrdinalIgnoreCase));
                const byte level = 3;
                yield return new Category(sameFileName, 2,
                                          CreateMetadataProps(sourceFile.Metadata, targetFile.Metadata, level).ToList());
            }
            // This query is deferred and runs during the foreach. Unlike the intersection it is
            // not distinct, so repeated source-only names each yield their own category.
            var onlyInSourceFiles = sourceFiles
                                   .Where(sourceFile => !targetFiles
                                                             .Select(targetFile => targetFile.FileName)
                                                             .Contains(sourceFile.FileName, StringComparer.OrdinalIgnoreCase));
            foreach (var onlyInSourceFile in onlyInSourceFiles)
            {
                const byte level = 3;
                yield return new Category(onlyInSourceFile.FileName, 2,
                                          CreateMetadataProps(onlyInSourceFile.Metadata, null, level).ToList());
            }

            // Mirrors the source-only pass, with the metadata placed on the target side.
            var onlyInTargetFiles = targetFiles
                                   .Where(targetFile => !sourceFiles
                                                             .Select(sourceFile => sourceFile.FileName)
                                                             .Contains(targetFile.FileName, StringComparer.OrdinalIgnoreCase));
            foreach (var onlyInTargetFile in onlyInTargetFiles)
            {
                const byte level = 3;
                yield return new Category(onlyInTargetFile.FileName, 2,
                                          CreateMetadataProps(null, onlyInTargetFile.Metadata, level).ToList());
            }
        }

        /// <summary>
        /// Always yields exactly three properties, date, editor and version, in that order. When a
        /// side's info is null, the null-conditional chain, including Version.ToString, gives null
        /// for that side instead of being evaluated.
        /// </summary>
        private static IEnumerable<Property> CreateMetadataProps(IntersectionInfo sourceIntersectionInfo,
                                                                 IntersectionInfo targetIntersectionInfo, byte level)
        {
            yield return CreateModificationDateProp(sourceIntersectionInfo?.LastChange,
                                                    targetIntersectionInfo?.LastChange, level);
            yield return CreateEditorProp(sourceIntersectionInfo?.UserWhoDidLastChange,
                                          targetIntersectionInfo?.UserWhoDidLastChange, level);
            yield return CreateVersionProp(sourceIntersectionInfo?.Version.ToString(),
                                           targetIntersectionInfo?.Version.ToString(), level);
        }

        /// <summary>
        /// The same three properties in the same order, read from file metadata, whose version is
        /// passed straight through.
        /// </summary>
        private static IEnumerable<Property> CreateMetadataProps(FileMetadata sourceMetadata,
                                                                 FileMetadata targetMetadata, byte level)
        {
            yield return CreateModificationDateProp(sourceMetadata?.ModificationDate, targetMetadata?.ModificationDate,
                                                    level);
            yield return CreateEditorProp(sourceMetadata?.Editor, targetMetadata?.Editor, level);
            yield return CreateVersionProp(sourceMetadata?.Version, targetMetadata?.Version, level);
        }

        private static Property CreateModificationDateProp(DateTime? sourceValue, DateTime? targetValue, byte level)
        {
            return CreateProp(Localization.Resources.Resources.Report_Metadata_ModificationDate,
                              ToString(sourceValue), ToString(targetValue), level);
        }

        private static Property CreateEditorProp(string sourceValue, string targetValue, byte level)
        {
            return CreateProp(Localization.Resources.Resources.Report_Metadata_Editor, sourceValue, targetValue, level);
        }

        private static Property CreateVersionProp(string sourceValue, string targetValue, byte level)
        {
            return CreateProp(Localization.Resources.Resources.Report_Metadata_Version, sourceValue, targetValue, level);
        }

        /// <summary>
        /// Every property is built here: name and level go to the constructor, and the source and
        /// target strings are set as given, without comparison.
        /// </summary>
        private static Property CreateProp(string name, string sourceValue, string targetValue, byte level)
        {
            return new Property(name, level)
            {
                Source = sourceValue,
                Target = targetValue
            };
        }

        /// <summary>
        /// The general G pattern gives the short date plus long time of the current culture, so the
        /// text depends on machine settings; null stays null.
        /// </summary>
        private static string ToString(DateTime? dateTime)
        {
            return dateTime?.ToString("G");
        }
    }
}
