/*
 * Tests the Sop6 migration tool through its command-line entry, its view model and the file
 * persistence it works on. Sop builds a minimal project zip with a table of content, a config
 * carrying the model version, and a data file. ModelVersionOf reads that version back from a
 * written zip. The tests expect the migrated copy to be named after the input with _migrated
 * added, and the input to keep its old version, except for the .soa repair. The last test drives
 * the persistence index directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.telririo.configfwk.datamodel;
using com.telririo.datamodel.ger;
using Ionic.Zip;
using Telririo.Office.Data.CustomPersistence;
using Telririo.Office.Data.CustomPersistence.io;
using Telririo.Office.Data.FilePersistence;
using Telririo.Office.Data.Persistence;
using Telririo.Shared.Files.Types.SopFiles;
using Telririo.Tools.Sop6Migration;
using Xunit;
using static Telririo.Tests.TestArchives;

namespace Telririo.Tests.Migration
{
    public class MigrationTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// exportType fills ExportFileTyp in the table of content; the config is written with
        /// SopConfig.Save, the same format ModelVersionOf reads back.
        /// </summary>
        internal static byte[] Sop(int modelVersion, string exportType = "PROJECT") => Zip(new Dictionary<string, byte[]>
        {
            ["project/TableOfContent.bin"] = Text($"<TableOfContent><ExportFileTyp>{exportType}</ExportFileTyp><Name>Main Street</Name></TableOfContent>"),
            ["project/sop.config"] = new SopConfig(modelVersion, "alice", false).Save(),
            ["project/data.xml"] = Text("<data/>")
        });

        internal static int ModelVersionOf(string path)
        {
            // Opens the written zip with DotNetZip, extracts project/sop.config into memory and
            // parses the model version from it.
            using (var zip = ZipFile.Read(path))
            {
                var config = new MemoryStream();
                zip["project/sop.config"].Extract(config);
                return SopConfig.Read(config).GetModelVersion();
            }
        }

        internal static Sop6MigrationViewModel Run(Sop6MigrationViewModel.OfficeVersion target, params string[] files)
        {
            // Runs the view model as the window would, without UI: it calls
            // PrepareInputFilePathesForRun before RunMigration and returns the model so feedback
            // and migrated files can be checked.
            var viewModel = new Sop6MigrationViewModel { TargetVersion = target };
            viewModel.InputFilePathes.AddRange(files);
            viewModel.PrepareInputFilePathesForRun();
            viewModel.RunMigration();
            return viewModel;
        }

        [Fact]
        public void FileIsMigratedToTheCurrentVersionBesideIt()
        {
            var file = WriteTemp(_folder, "plan.sop", Sop(11));

            // Only /source is given, so the target is the current version and the copy lands next
            // to the input.
            Program.Main(new[] { "/source:" + file });

            // The current target turns version 11 into 14, while the input file keeps 11.
            Assert.Equal(14, ModelVersionOf(Path.Combine(_folder, "plan_migrated.sop6")));
            Assert.Equal(11, ModelVersionOf(file));
        }

        [Fact]
        public void FolderIsMigratedIntoTheTargetFolder()
        {
            var source = Directory.CreateDirectory(Path.Combine(_folder, "in")).FullName;
            WriteTemp(source, "a.sop", Sop(11));
            WriteTemp(source, "b.sop6", Sop(11));
            var target = Path.Combine(_folder, "out");

            // /targetversion:V83 gives model version 12, and .sop6 input is handled like .sop,
            // with both copies written into the target folder.
            Program.Main(new[] { "/source:" + source, "/targetversion:V83", "/targetfolder:" + target });

            Assert.Equal(12, ModelVersionOf(Path.Combine(target, "a_migrated.sop6")));
            Assert.Equal(12, ModelVersionOf(Path.Combine(target, "b_migrated.sop6")));
        }

        [Fact]
        public void SoaIsRepairedBeforeItIsMigrated()
        {
            // A .soa written with the PROJECT export type is rewritten in place so its table of
            // content says METACOMPONENT, and the migrated copy keeps the .soa extension.
            var file = WriteTemp(_folder, "part.soa", Sop(12));

            Run(Sop6MigrationViewModel.OfficeVersion.Current, file);

            using (var zip = ZipFile.Read(file))
            {
                var tableOfContent = new MemoryStream();
                // The repaired table of content is read back with a password from the rewritten
                // input archive.
                zip["project/TableOfContent.bin"].ExtractWithPassword(tableOfContent, "ZIP_PASSWORD_PLACEHOLDER");
                Assert.Contains("<ExportFileTyp>METACOMPONENT</ExportFileTyp>", Encoding.UTF8.GetString(tableOfContent.ToArray()));
                Assert.Contains("Main Street", Encoding.UTF8.GetString(tableOfContent.ToArray()));
            }

            Assert.Equal(14, ModelVersionOf(Path.Combine(_folder, "part_migrated.soa")));
        }

        [Fact]
        public void FilesThatAreNoProjectFilesFailAndTheOthersAreMigrated()
        {
            var sop = WriteTemp(_folder, "a.sop", Sop(11));
            var notes = WriteTemp(_folder, "notes.txt", Text("notes"));
            var readme = WriteTemp(_folder, "README", Text("readme"));

            // The non-project files are listed before a.sop, so the run has to continue past their
            // failures to migrate it.
            var viewModel = Run(Sop6MigrationViewModel.OfficeVersion.Current, notes, readme, sop);

            Assert.Contains(viewModel.CompositeFeedback.Errors, line => line.Contains(notes) && line.Contains("FAILED"));
            Assert.Contains(viewModel.CompositeFeedback.Errors, line => line.Contains(readme) && line.Contains("FAILED"));
            Assert.Equal(new[] { Path.Combine(_folder, "a_migrated.sop6") }, viewModel.MigratedFiles);
        }

        [Fact]
        public void RunWithoutFilesReportsTheError()
        {
            // With no input path at all, exactly one error is reported and nothing is migrated.
            var viewModel = Run(Sop6MigrationViewModel.OfficeVersion.Current);

            Assert.Single(viewModel.CompositeFeedback.Errors);
            Assert.Empty(viewModel.MigratedFiles);
        }

        [Fact]
        public void FileNewerThanTheTargetFailsValidationAndIsDropped()
        {
            var newer = WriteTemp(_folder, "new.sop", Sop(14));
            var older = WriteTemp(_folder, "old.sop", Sop(11));
            var viewModel = new Sop6MigrationViewModel { TargetVersion = Sop6MigrationViewModel.OfficeVersion.V83 };
            viewModel.InputFilePathes.AddRange(new[] { newer, older, Path.Combine(_folder, "missing.sop") });

            // Run is used here instead of the helper: the version 14 file is newer than V83's 12
            // and the missing path does not exist, so both are dropped with errors and only
            // old.sop is migrated.
            viewModel.Run();

            Assert.Contains(viewModel.CompositeFeedback.Errors, line => line.Contains("newer than the target"));
            Assert.Contains(viewModel.CompositeFeedback.Errors, line => line.Contains("does not exist"));
            Assert.Equal(new[] { Path.Combine(_folder, "old_migrated.sop6") }, viewModel.MigratedFiles);
            Assert.False(File.Exists(Path.Combine(_folder, "new_migrated.sop6")));
        }

        [Fact]
        public void MigrationWorkspaceRunsOnTheFilePersistence()
        {
            Run(Sop6MigrationViewModel.OfficeVersion.Current, WriteTemp(_folder, "a.sop", Sop(11)));

            // After a run, the migration's temp workspace opens as a file persistence layer at the
            // current semantic migration version.
            using (var persistence = (FileScalaPersistence)Factory.CreateFilePersistenceLayer(Tools.Sop6Migration.Migration.TempPath))
            {
                Assert.Equal(ScalaModelVersion.CurrentVersion.version, persistence.GetSemanticMigrationVersion());
            }
        }

        [Fact]
        public void IndexIsLoadedFromSingleIndexFilesAndItsFatIndexIsWrittenBackAndReadAgain()
        {
            var path = Path.Combine(_folder, "store");
            var io = IoProviderFactory.CreateXmlFileIoProvider();
            Directory.CreateDirectory(Path.Combine(path, "index"));
            foreach (var id in new[] { "k1", "k2" })
            {
                // Writes one XML index file per Knoten id, named by BuildIndexFilename, into the
                // index folder the persistence loads from.
                io.SaveFile(Path.Combine(path, "index", ConfigFiles.BuildIndexFilename(nameof(Knoten), id)), new CoreIndexData { ID = id, Name = "Knoten " + id });
            }

            using (var persistence = (FileScalaPersistence)Factory.CreateFilePersistenceLayer(path))
            {
                // This first load reads the single index files and, as checked below, writes a fat
                // index file for the type under index/fat.
                Assert.Equal(new[] { "k1", "k2" }, persistence.LoadIndex(typeof(Knoten)).Select(e => e.ID).OrderBy(id => id));
                Assert.Equal("Knoten k2", persistence.LoadIndexEntry("k2", typeof(Knoten)).Name);
            }

            var fat = Path.Combine(path, "index", "fat", ConfigFiles.BuildFatIndexFilename(nameof(Knoten)));
            Assert.True(File.Exists(fat));
            // Removing the single .idx files proves the second load takes its two entries from the
            // fat index alone.
            foreach (var single in Directory.GetFiles(Path.Combine(path, "index"), "*.idx"))
            {
                File.Delete(single);
            }

            using (var persistence = (FileScalaPersistence)Factory.CreateFilePersistenceLayer(path))
            {
                Assert.Equal(2, persistence.LoadIndex(typeof(Knoten)).Count);
                Assert.Equal(ScalaModelVersion.CurrentVersion.version, persistence.GetSemanticMigrationVersion());
            }

            // A fat index file that holds no index list is passed over for the single index files.
            IoProviderFactory.CreateBinaryFileIoProvider().SaveFile(fat, "no index");
            using (var persistence = (FileScalaPersistence)Factory.CreateFilePersistenceLayer(path))
            {
                // With no usable fat index and no single files left, the index comes back empty.
                Assert.Empty(persistence.LoadIndex(typeof(Knoten)));
            }
        }
    }
}
