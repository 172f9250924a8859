/*
 * Tests the report conversion and the language setup it depends on. XmlConverter builds the full
 * chain that turns hlc base differences into a category tree: culture resolution picks the
 * language, the path provider finds the configuration in the application folder, and rule matching
 * assigns each difference to a group. The print tests reuse this chain. Resolver assembles the
 * culture chain on its own, so tests can vary the application folder, a command-line culture and
 * the settings file. Each test instance owns a temp folder, deleted on dispose, which is used as
 * an empty or hand-built application folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Telririo.Common.Logging;
using Telririo.Framework.Files;
using Telririo.Tests.Comparison;
using Telririo.Tools.sX.Comparer.Localization.Api.Application;
using Telririo.Tools.sX.Comparer.Localization.Application;
using Telririo.Tools.sX.Comparer.Localization.Application.Cultures;
using Telririo.Tools.sX.Comparer.Localization.Common;
using Telririo.Tools.sX.Comparer.Localization.Cultures;
using Telririo.Tools.sX.Comparer.Report.Configuration;
using Telririo.Tools.sX.Comparer.Report.Converter;
using Telririo.Tools.sX.Comparer.Report.Converter.Metadata;
using Telririo.Tools.sX.Comparer.ReportModel;
using Telririo.Tools.sX.Comparer.ReportModel.Files;
using Telririo.Tools.sX.Comparer.UserSettings.Service;
using Xunit;
using static Telririo.Tests.TestArchives;

namespace Telririo.Tests.Report
{
    public class ReportTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Returns whatever folder is assigned, which lets each test point the culture and
        /// configuration lookup at a folder of its choice.
        /// </summary>
        private class FolderProvider : IApplicationFolderProvider
        {
            public string Folder;
            public string Get() => Folder;
        }

        private static ApplicationCultureResolver Resolver(string folder, CultureInfo commandLine = null, string settingsFolder = null)
        {
            var log = new LogService("test");
            var cultures = new AvailableCultures(new ApplicationCulturesProvider(new AvailableCulturesProvider(new AllCulturesProvider(), new FileSystem(), log),
                new FolderProvider { Folder = folder }, new LocalizationAssemblyNameProvider(), new DefaultCultureProvider(), log));
            // Settings are read from settings.json in settingsFolder, or in the application folder
            // itself when none is given.
            return new ApplicationCultureResolver(commandLine, new DefaultCultureProvider(), new UserSettingsService(Path.Combine(settingsFolder ?? folder, "settings.json")), cultures, log);
        }

        internal static XmlDifferencesToReportModelConverter XmlConverter(string applicationFolder)
        {
            var log = new LogService("test");
            var folder = new FolderProvider { Folder = applicationFolder };
            // A fresh random settings folder means no language saved by another test affects the
            // configuration lookup.
            var paths = new ConfigurationPathProvider(folder, new FileSystem(), Resolver(applicationFolder, settingsFolder: Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())), log);
            var configuration = new ConfigurationProvider(new JsonConfigurationConverter(new LocalizationProvider(paths, new FileSystem())), paths, new FileSystem());
            var remover = new XPathIndexesRemover();
            return new XmlDifferencesToReportModelConverter(new XmlDifferencesRuleMatcher(configuration, remover), new MostSpecificMatchSelector(remover),
                new DifferenceGroupDescriptionProvider(), configuration, log);
        }

        /// <summary>
        /// Collects a category's leaves depth-first: first its own leaves, then those of each
        /// nested category in turn.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Tools.sX.Comparer.ReportModel.HlcBase.ILeafTreeNode> Leaves(ICategoryTreeNode category) =>
            category.ParentCategoryLeafs.Concat(category.NestedCategories.SelectMany(Leaves));

        /// <summary>
        /// Single throws when no category, or more than one, has the name, so a missing or
        /// duplicated category fails the test at this call.
        /// </summary>
        private static ICategoryTreeNode Category(System.Collections.Generic.IEnumerable<ICategoryTreeNode> tree, string name) => tree.Single(c => c.CategoryName == name);

        [Fact]
        public void XmlDifferencesBecomeACategoryTree()
        {
            // The edited target changes signal group 1's length, drops detector 1, and adds signal
            // group 2 and a calendar entry. This gives one changed, one added and one removed
            // difference, plus calendar data.
            var target = TargetSxa(HlcBase.Replace("<Length>10</Length>", "<Length>12</Length>")
                .Replace("<DetectorList><No>1</No><Name>D1</Name></DetectorList>", "<SignalGroupList><No>2</No><Name>K2</Name></SignalGroupList><Calendar><Holiday>1</Holiday></Calendar>"));
            var result = SxaComparisonTests.Compare(SxaComparisonTests.Convert(new InMemoryFile("a.sxa", Sxa())), SxaComparisonTests.Convert(new InMemoryFile("b.sxa", target)));

            var tree = XmlConverter(AppDomain.CurrentDomain.BaseDirectory).Convert(result.HlcBaseCompareResult).ToList();

            var signalGroups = Leaves(Category(tree, "Signalgruppen")).ToList();
            Assert.Contains(signalGroups, l => l.State == CompareState.Changed && l.Source.Contains("Signalgruppe 1 K1"));
            Assert.Contains(signalGroups, l => l.State == CompareState.Added && l.Target.Contains("Signalgruppe 2 K2"));
            Assert.Contains(Leaves(Category(tree, "Detektoren")), l => l.State == CompareState.Removed && l.Source.Contains("Detektor 1"));
            // The calendar category comes out as a hidden category node.
            Assert.IsType<HiddenCategoryTreeNode>(Category(tree, "Kalender"));
            // A category with no matched difference reports Unchanged.
            Assert.Equal(CompareState.Unchanged, Category(tree, "Allgemein").State);
        }

        /// <summary>
        /// Builds a package around the edited hlc base, with every other archive entry as in the
        /// default package.
        /// </summary>
        private static byte[] TargetSxa(string hlcBase) => Sxa(hlcBase: hlcBase);

        [Fact]
        public void MissingConfigurationFolderIsReported()
        {
            // The empty temp folder has no configuration. ToList makes any deferred conversion run
            // inside the lambda, so Throws can catch the exception.
            Assert.Throws<InvalidDataException>(() => XmlConverter(_folder).Convert(Array.Empty<Tools.sX.Comparer.Comparison.Result.Api.IXmlDifference>()).ToList());
        }

        [Fact]
        public void DifferenceThatNoRuleMatchesIsLeftOut()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "conf"));
            // The file defines a single category with one rule whose path matches nothing in the
            // compared data.
            File.WriteAllText(Path.Combine(_folder, "conf", "configuration.json"),
                "{ \"Categories\": [ { \"NameLocalizationKey\": \"Other\", \"Categories\": [], \"DifferencesGroups\": [ { \"DescriptionLocalizationKey\": \"Other\", \"GroupRules\": [ \"/IntersectionVersion/Nothing\" ] } ] } ] }");
            // With no localisation entries, the category name is shown as '@Other', which is the
            // value the assertion below expects.
            File.WriteAllText(Path.Combine(_folder, "conf", "configuration_localization.json"), "{ }");
            var result = SxaComparisonTests.Compare(SxaComparisonTests.Convert(new InMemoryFile("a.sxa", SxaComparisonTests.SourceSxa())),
                SxaComparisonTests.Convert(new InMemoryFile("b.sxa", SxaComparisonTests.TargetSxa())));

            // The category is still produced, but because no difference matched it is Unchanged
            // and has no leaves.
            var category = XmlConverter(_folder).Convert(result.HlcBaseCompareResult).Single();

            Assert.Equal("@Other", category.CategoryName);
            Assert.Equal(CompareState.Unchanged, category.State);
            Assert.Empty(Leaves(category));
        }

        [Fact]
        public void ParAndProgramFileDifferencesBecomeTheFileTree()
        {
            var result = SxaComparisonTests.Compare(SxaComparisonTests.Convert(new InMemoryFile("a.sxa", SxaComparisonTests.SourceSxa())),
                SxaComparisonTests.Convert(new InMemoryFile("b.sxa", SxaComparisonTests.TargetSxa())));
            var translation = new TranslationProvider(new ParObjectsKeyNormalizer(), new CurrentCultureHandler());

            // The file converter returns nodes of a wider type, and the cast exposes them as the
            // category tree.
            var tree = new FilesCompareResultToReportModelConverter(translation, new LogService("test")).Convert(result).Cast<ICategoryTreeNode>().ToList();

            var parFiles = tree.Single(c => c.CategoryName == Tools.sX.Comparer.Localization.Resources.Resources.Report_parFiles);
            Assert.Equal(CompareState.Changed, parFiles.State);
            Assert.Contains(tree, c => c.CategoryName == Tools.sX.Comparer.Localization.Resources.Resources.Report_codFile && c.State == CompareState.Changed);
            var pdmx = parFiles.NestedCategories.Single(c => c.CategoryName == "pdmx.par");
            Assert.Contains(pdmx.NestedCategories, c => c.CategoryName == "Detector" && c.State == CompareState.Changed);
            // A key with a numbered suffix translates to its base word, and 'Unbekannt' comes back
            // as it is.
            Assert.Equal("Rahmenplan", translation.Translate("Rahmenplan_1_2"));
            Assert.Equal("Unbekannt", translation.Translate("Unbekannt"));
        }

        [Fact]
        public void IntersectionHeaderAndMetadataTableAreRead()
        {
            var source = SxaComparisonTests.Convert(new InMemoryFile("a.sxa", SxaComparisonTests.SourceSxa()));
            var target = SxaComparisonTests.Convert(new InMemoryFile("b.sxa", SxaComparisonTests.TargetSxa()));
            var info = new IntersectionInfoModelConverter().Convert(source.HlcBase);

            // The same intersection info serves both sides, because only the metadata categories
            // are checked.
            var metadata = new MetadataToReportModelConverter().Convert((info, source), (info, target));

            Assert.Equal("Main Street", info.Name);
            Assert.Equal(12, info.Number);
            Assert.Equal(new Version(7, 3, 5), info.Version);
            Assert.Equal("alice", info.UserWhoDidLastChange);
            Assert.Contains(metadata.Categories, c => c.Name == Tools.sX.Comparer.Localization.Resources.Resources.Report_parFiles);
        }

        [Fact]
        public void AvailableLanguagesComeFromTheInstalledLanguageFolders()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "de"));
            // An empty file with the localisation resources assembly name is enough for the
            // culture folder to count.
            File.WriteAllText(Path.Combine(_folder, "de", "Telririo.Tools.sX.Comparer.Localization.Resources.resources.dll"), "");
            var log = new LogService("test");
            var provider = new ApplicationCulturesProvider(new AvailableCulturesProvider(new AllCulturesProvider(), new FileSystem(), log),
                new FolderProvider { Folder = _folder }, new LocalizationAssemblyNameProvider(), new DefaultCultureProvider(), log);

            Assert.Equal(new[] { "de" }, new AvailableCultures(provider).Select(c => c.Name));
            // A folder with no culture subfolder yields only the default culture, en.
            Assert.Equal(new[] { "en" }, new AvailableCultures(new ApplicationCulturesProvider(new AvailableCulturesProvider(new AllCulturesProvider(), new FileSystem(), log),
                new FolderProvider { Folder = Path.Combine(_folder, "none") }, new LocalizationAssemblyNameProvider(), new DefaultCultureProvider(), log)).Select(c => c.Name));
        }

        [Fact]
        public void StartUpCultureComesFromCommandLineSavedSettingOrDefault()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "de"));
            File.WriteAllText(Path.Combine(_folder, "de", "Telririo.Tools.sX.Comparer.Localization.Resources.resources.dll"), "");
            var settings = new UserSettingsService(Path.Combine(_folder, "settings.json"));

            // With no command line and no saved language, en is used. An installed command-line
            // culture is taken, while an uninstalled one such as fr falls back to en. A saved
            // language applies when no command line is given.
            Assert.Equal("en", Resolver(_folder).ResolveAppCulture().Name);
            Assert.Equal("de", Resolver(_folder, new CultureInfo("de")).ResolveAppCulture().Name);
            Assert.Equal("en", Resolver(_folder, new CultureInfo("fr")).ResolveAppCulture().Name);
            // The language is saved to the same settings.json that the resolver reads, because
            // settingsFolder defaults to the application folder.
            settings.SaveSelectedLanguage("de");
            Assert.Equal("de", Resolver(_folder).ResolveAppCulture().Name);
        }

        [Fact]
        public void LanguageAndRoleAreSavedAndReadBack()
        {
            // The sub folder does not exist yet; loading before any save still returns settings
            // with no language.
            var settings = new UserSettingsService(Path.Combine(_folder, "sub", "settings.json"));
            Assert.Null(settings.Load().Language);

            settings.SaveSelectedLanguage("de");
            settings.SaveUserRole("operator");

            // A new service instance reads from disk, so the values must have been written to the
            // file and not only held in memory.
            var loaded = new UserSettingsService(Path.Combine(_folder, "sub", "settings.json")).Load();
            Assert.Equal("de", loaded.Language);
            Assert.Equal("operator", loaded.UserRole);
        }
    }
}
