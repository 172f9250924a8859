/*
 * Turns a file-set comparison result into report tree nodes: at most one node for COD files and
 * one for PAR files, each produced only if files of that kind were compared. COD files are summed
 * up as one node flagged by whether any compare result exists. PAR results are split per file:
 * files with object instance results become categories of objects and instances, while files with
 * property differences and files found on one side only become single flagged nodes. Both branches
 * write the raw result as JSON to the debug log before converting it.
 */
using Telririo.Common.Logging;
using Telririo.Tools.Sx.Comparer.Utils.Logging;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.FileInfo;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.ParFiles.Parsable;
using Telririo.Tools.sX.Comparer.Localization.Api.Common;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.HlcBase;
using System;
using System.Collections.Generic;
using System.Linq;
using Files = Telririo.Tools.sX.Comparer.ReportModel.Files;

namespace Telririo.Tools.sX.Comparer.Report.Converter
{
  public class FilesCompareResultToReportModelConverter : IFilesCompareResultToReportModelConverter
  {
    private readonly ILogService _logService;
    private readonly ITranslationProvider _translationProvider;

    public FilesCompareResultToReportModelConverter(ITranslationProvider translationProvider, ILogService logService)
    {
      _translationProvider = translationProvider;
      _logService = logService;
    }

    /// <summary>
    /// An iterator, so nothing is converted or logged until the sequence is enumerated; the COD
    /// node comes before the PAR node.
    /// </summary>
    public IEnumerable<ITreeNode> Convert(ISxaFileCompareResult fileCompareResult)
    {
      if(fileCompareResult.CodFilesCompareResult.AnyFilesWereCompared)
      {
        yield return ConvertCodFiles(fileCompareResult.CodFilesCompareResult);
      }

      if(fileCompareResult.ParFilesCompareResult.AnyFilesWereCompared)
      {
        yield return ConvertParFiles(fileCompareResult.ParFilesCompareResult);
      }
    }

    private ITreeNode ConvertCodFiles(IFilesCompareResult codFileCompareResult)
    {
      _logService.Debug("=== <COD FILES COMPARE RESULT> ===");
      _logService.DebugJson(codFileCompareResult);
      _logService.Debug("=== </COD FILES COMPARE RESULT> ===");

      // COD files get no per-file breakdown: one node whose changed flag is HasCompareResult.
      return new Files.ParCategoryTreeNode(Resources.Report_codFile, codFileCompareResult.HasCompareResult);
    }

    private ITreeNode ConvertParFiles(IFilesCompareResult parFilesCompareResult)
    {
      _logService.Debug("=== <PAR FILES COMPARE RESULT> ===");
      _logService.DebugJson(parFilesCompareResult);
      _logService.Debug("=== </PAR FILES COMPARE RESULT> ===");

      // Categories are appended in a fixed order: parsable files, non-parsable files, files only
      // in source, then files only in target.
      var parFileCategories = new List<ICategoryTreeNode>();
      parFileCategories.AddRange(GetParsableParFilesCategoryTreeNodes(parFilesCompareResult));
      parFileCategories.AddRange(GetNonParsableParFilesCategoryTreeNodes(parFilesCompareResult));
      parFileCategories.AddRange(ConvertUniqueFiles(parFilesCompareResult.FilesOnlyInSource));
      parFileCategories.AddRange(ConvertUniqueFiles(parFilesCompareResult.FilesOnlyInTarget));

      // When every category is Unchanged, the children are dropped and a single unchanged PAR node is
      // shown instead.
      return HasAnyCategoryWithChanges(parFileCategories)
              ? CreateCategoryWithChildrenNodes(parFileCategories)
              : CreateCategoryWithoutChildrenNodes();
    }

    private static bool HasAnyCategoryWithChanges(List<ICategoryTreeNode> parFileCategories) => parFileCategories.Any(category => category.State != CompareState.Unchanged);

    private static CategoryTreeNode CreateCategoryWithChildrenNodes(List<ICategoryTreeNode> parFileCategories)
      => new CategoryTreeNode(Resources.Report_parFiles, parFileCategories, new List<ILeafTreeNode>());

    private static Files.ParCategoryTreeNode CreateCategoryWithoutChildrenNodes()
      => new Files.ParCategoryTreeNode(Resources.Report_parFiles, false);

    private IEnumerable<ICategoryTreeNode> GetParsableParFilesCategoryTreeNodes(IFilesCompareResult parFilesCompareResult)
    {
      var sameAndDifferentParFileObjectsCompareResults
          = GetCompareResultsOfType<IParObjectInstanceCompareResult>(parFilesCompareResult);

      return ConvertParsableParFiles(sameAndDifferentParFileObjectsCompareResults);
    }

    private static IEnumerable<ICategoryTreeNode> GetNonParsableParFilesCategoryTreeNodes(IFilesCompareResult parFilesCompareResult)
    {
      var sameAndDifferentNonParsableParFiles
          = GetCompareResultsOfType<IPropertyDifference>(parFilesCompareResult);

      return ConvertNonParsableParFiles(sameAndDifferentNonParsableParFiles);
    }

    private static IEnumerable<(string key, List<T> compareResults)> GetCompareResultsOfType<T>(IFilesCompareResult compareResult) where T : ICompareResult
    {
      // For each file, keeps only results of type T and drops files left with none, so a file
      // holding both instance results and property differences appears in both the parsable and
      // the non-parsable list.
      return compareResult.CompareResultsByFile
          .Select(kvp => (key: kvp.Key, compareResults: kvp.Value.OfType<T>().ToList()))
          .Where(val => val.compareResults.Any());
    }

    private static IEnumerable<Files.ParCategoryTreeNode> ConvertNonParsableParFiles(IEnumerable<(string fileName, List<IPropertyDifference> compareResults)> parPropertyDifferences)
    {
      foreach (var (fileName, differences) in parPropertyDifferences)
      {
        // One node per file, flagged as changed when the file has property differences.
        yield return new Files.ParCategoryTreeNode(fileName, differences.Any());
      }
    }

    private static IEnumerable<Files.ParCategoryTreeNode> ConvertUniqueFiles(IReadOnlyCollection<IUniqueFileInfo> uniqueFiles) =>
        uniqueFiles.Select(uniqueFileInfo => new Files.ParCategoryTreeNode(uniqueFileInfo.FileName, true));

    private IEnumerable<ICategoryTreeNode> ConvertParsableParFiles(IEnumerable<(string fileName, List<IParObjectInstanceCompareResult> compareResults)> parFileObjectsCompareResults)
    {
      foreach (var (fileName, compareResults) in parFileObjectsCompareResults)
      {
        if (compareResults.Any())
        {
          // Results are grouped by object name, and groups with a differing instance come first,
          // because a descending sort on a bool puts true first and ties keep their order.
          // Example: object A with instance 2 different and instance 1 same, and object B with all
          // instances same, gives A expanded into instances 1 and 2, then B as one unchanged node.
          yield return new CategoryTreeNode(
              fileName,
              compareResults
                  .GroupBy(diff => diff.ObjectName)
                  .OrderByDescending(IsAnyInstanceDifferent)
                  .Select(category => IsAnyInstanceDifferent(category)
                          ? ConvertDifferentCategory(category)
                          : ConvertSameCategory(category)));
        }
        else
        {
          yield return new Files.ParCategoryTreeNode(
              fileName,
              false);
        }
      }
    }

    /// <summary>
    /// Serves both as the ordering key and as the choice between the expanded and the collapsed
    /// form of a group.
    /// </summary>
    internal static bool IsAnyInstanceDifferent(IGrouping<string, IParObjectInstanceCompareResult> category)
        => category.Any(instance => instance.IsDifferent);

    private CategoryTreeNode ConvertDifferentCategory(
        IGrouping<string, IParObjectInstanceCompareResult> category)
    {
      var categoryName = _translationProvider.Translate(category.Key);
      // All instances are kept, unchanged ones too, sorted by InstanceNumber and each flagged by
      // its own IsDifferent.
      var differentInstanceNodes = category.OrderBy(instance => instance.InstanceNumber)
          .Select(instance => new Files.ParCategoryInstanceTreeNode(instance.InstanceNumber, instance.IsDifferent));

      return new CategoryTreeNode(
          categoryName,
          differentInstanceNodes);
    }

    private Files.ParCategoryTreeNode ConvertSameCategory(
        IGrouping<string, IParObjectInstanceCompareResult> category)
    {
      // A group with no differing instance collapses into one unchanged node under its translated
      // name, with no instance children.
      var categoryName = _translationProvider.Translate(category.Key);
      return new Files.ParCategoryTreeNode(categoryName, false);
    }
  }
}
