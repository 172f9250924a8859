/*
 * Drives the migration form through its real controls on a shown window, reading and writing the
 * form's designer fields by reflection. Each test instance creates its own view model, form and
 * temp folder. The form is shown and pending messages are processed before a test touches it. A
 * run clicks the work button, processes messages again, then joins the protocol control's lines
 * into one string for the assertions.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telririo.Shared.UI;
using Telririo.Tools.Sop6Migration;
using Xunit;
using static Telririo.Tests.TestArchives;

namespace Telririo.Tests.Migration
{
    /// <summary>
    /// The migration window as Program.Main makes it, with its view model; it needs a display (xvfb-run).
    /// </summary>
    public class MigrationWindowTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly Sop6MigrationViewModel _viewModel = new Sop6MigrationViewModel();
        private readonly Sop6MigrationToolForm _form;

        public MigrationWindowTests()
        {
            _form = new Sop6MigrationToolForm(_viewModel);
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            _form.Dispose();
            Directory.Delete(_folder, true);
        }

        private static T Field<T>(Form form, string name)
        {
            // Walks from the form's runtime type up through its base types, because GetField does
            // not return private fields declared on a base class; an unknown name throws
            // MissingFieldException.
            for (var type = form.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(form);
            }

            throw new MissingFieldException(name);
        }

        private string RunWithFiles(params string[] files)
        {
            // Files go into the text box as one comma-separated string; with no files the box is
            // left empty.
            Field<TextEdit>(_form, "InputFileTextEdit1").Text = string.Join(",", files);
            Field<RadioButton>(_form, "RadioButtonFiles").Checked = true;
            return Run(_form);
        }

        private static string Run(Form form)
        {
            // PerformClick runs the button's click handler, and DoEvents handles queued messages
            // before the protocol lines are read.
            Field<SimpleButton>(form, "ButtonDoWork").PerformClick();
            Application.DoEvents();
            return string.Join(Environment.NewLine, Field<ProtocolUserControl>(form, "protocolUserControl1").Lines.Cast<string>());
        }

        [Fact]
        public void VersionBoxListsTheThreeVersionsAndWritesTheChoiceBack()
        {
            var versions = Field<ImageComboBoxEdit>(_form, "imageComboBoxEditTargetVersion");

            Assert.Equal(new[] { "Telririo Office 8.4", "Telririo Office 8.3", "Telririo Office 8.0" }, versions.Properties.Items.Cast<object>().Select(item => item.ToString()));
            // Index 2 is the third entry, 8.0, so the selection must write V8 back to the view
            // model.
            versions.SelectedIndex = 2;
            Assert.Equal(Sop6MigrationViewModel.OfficeVersion.V8, _viewModel.TargetVersion);
        }

        [Fact]
        public void ChosenFilesAreMigratedAndTheProtocolShowsOk()
        {
            var first = WriteTemp(_folder, "a.sop", MigrationTests.Sop(11));
            var second = WriteTemp(_folder, "b.sop6", MigrationTests.Sop(12));

            var protocol = RunWithFiles(first, second);

            // Each migrated file adds one protocol line with [OK] and its _migrated.sop6 name, and
            // after the run the output tab is selected.
            Assert.Equal(2, protocol.Split('\n').Count(line => line.Contains("[OK]") && line.Contains("_migrated.sop6")));
            Assert.Equal(14, MigrationTests.ModelVersionOf(Path.Combine(_folder, "b_migrated.sop6")));
            Assert.Same(Field<TabPage>(_form, "TabPageOutput"), Field<TabControl>(_form, "tabControl").SelectedTab);
        }

        [Fact]
        public void EmptyFileFieldShowsTheError()
        {
            var protocol = RunWithFiles();

            Assert.Contains("Please select a valid file.", protocol);
            Assert.DoesNotContain("[OK]", protocol);
        }

        [Fact]
        public void OverwriteCheckWritesOverTheInput()
        {
            var file = WriteTemp(_folder, "a.sop", MigrationTests.Sop(11));
            // With the overwrite box checked no _migrated copy is written: the input itself rises
            // to version 14 and stays the folder's only file.
            Field<CheckEdit>(_form, "checkOverrideFile").Checked = true;

            RunWithFiles(file);

            Assert.Equal(14, MigrationTests.ModelVersionOf(file));
            Assert.Single(Directory.GetFiles(_folder));
        }

        [Fact]
        public void FolderInputMigratesItsFiles()
        {
            var source = Directory.CreateDirectory(Path.Combine(_folder, "in")).FullName;
            WriteTemp(source, "a.sop", MigrationTests.Sop(11));
            WriteTemp(source, "b.sop", MigrationTests.Sop(11));
            Field<TextEdit>(_form, "InputFolderTextEdit").Text = source;
            // radioButton2 selects folder input, so the folder text box is used instead of the
            // file field.
            Field<RadioButton>(_form, "radioButton2").Checked = true;

            var protocol = Run(_form);

            Assert.Equal(2, protocol.Split('\n').Count(line => line.Contains("[OK]") && line.Contains("_migrated.sop6")));
            Assert.True(File.Exists(Path.Combine(source, "b_migrated.sop6")));
        }

        [Fact]
        public void LinkedCallLocksTheInputsAndSendsTheMigratedFilesThroughThePipe()
        {
            var source = Directory.CreateDirectory(Path.Combine(_folder, "linked")).FullName;
            WriteTemp(source, "a.sop", MigrationTests.Sop(11));
            var pipeName = "migration-" + Guid.NewGuid().ToString("N");
            var locked = false;

            // The test is the pipe server and only reads; the tool gets the pipe name as
            // /pipeName, connects as client and writes the migrated path as a line.
            using (var server = new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                var connected = server.WaitForConnectionAsync();
                EventHandler idle = null;
                // Main opens a second form, so the check runs from Application.Idle: it ignores
                // the fixture's own form and unhooks itself so it runs only once. It records
                // whether the folder input is disabled and the title shows the link. It then runs
                // the migration and closes that form.
                idle = (sender, e) =>
                {
                    var form = Application.OpenForms.OfType<Sop6MigrationToolForm>().FirstOrDefault(f => f != _form);
                    if (form == null)
                        return;
                    Application.Idle -= idle;
                    locked = !Field<TextEdit>(form, "InputFolderTextEdit").Enabled && form.Text.EndsWith("[Linked to Telririo Office]");
                    Run(form);
                    form.Close();
                };
                Application.Idle += idle;

                Program.Main(new[] { "/forceUI", "/source:" + source, "/pipeName:" + pipeName });

                // The client must connect within five seconds, the inputs must have been locked,
                // and the first line on the pipe must be the migrated file's full path.
                Assert.True(connected.Wait(TimeSpan.FromSeconds(5)));
                Assert.True(locked);
                Assert.Equal(Path.Combine(source, "a_migrated.sop6"), new StreamReader(server).ReadLine());
            }
        }
    }
}
