/*
 * Runs the migration tool window on a shared protocol form, with control events pushing the chosen
 * target version and overwrite flag into the view model. The constructor fills the version list
 * and preselects the entry matching the view model's target. When started by an outside caller,
 * InitDialogOnForceUi fills the input fields from its settings, locks the input group and keeps
 * the caller's pipe. On closing, the migrated file paths go back through that pipe as one line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Windows.Forms;
using com.telririo.datamodel.ger;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Telririo.Office.Migration;
using Telririo.Shared.UI;

namespace Telririo.Tools.Sop6Migration
{
	public partial class Sop6MigrationToolForm : ToolMainFormWithProtocol
	{
		private readonly Sop6MigrationViewModel _viewModel;

		private NamedPipeClientStream _communicationPipe;

		public Sop6MigrationToolForm()
			: this(new Sop6MigrationViewModel())
		{
		}

		public Sop6MigrationToolForm(Sop6MigrationViewModel viewModel) : base(viewModel)
		{
			_viewModel = viewModel;
			InitializeComponent();
			InsertTargetVersionItems();
			InputFolderTextEdit.Enabled = false;
			ProgramVersionLabel.Text = $"Build: {Assembly.GetExecutingAssembly().GetName().Version}";
			TabPageOutput.Text = "Result/Output";
			TabPageInput.Text = "Files/Settings";
			LayoutItemFolder.Text = "Folder";
			groupBoxOptions.Text = "Options/Settings";
			buttonClose.Text = "Close";
		}

		internal void InitDialogOnForceUi(ExternalCallSettings settings)
		{
			imageComboBoxEditTargetVersion.SelectedItem = _viewModel.TargetVersion;
			_communicationPipe = settings.Pipeline;
			if (!string.IsNullOrEmpty(settings.SourceFolder))
			{
				InputFolderTextEdit.Text = settings.SourceFolder;
				radioButton2.Checked = true;
			}

			else
			{
				// Paths are appended to whatever the field already holds; for inputs "a" and "b"
				// this builds "a,b," and the trim below leaves "a,b".
				foreach (var file in _viewModel.InputFilePathes)
				{
					InputFileTextEdit1.Text += file + ",";
				}

				InputFileTextEdit1.Text = InputFileTextEdit1.Text.TrimEnd(',');
				RadioButtonFiles.Checked = true;
			}

			// The inputs come from the caller, so the user cannot change them here.
			layoutControlGroup1.Enabled = false;
			Text += " - [Linked to Telririo Office]";
		}

		private void InsertTargetVersionItems()
		{
			EnableOptionsControl();
			AddItem((int) ScalaModelVersion.CurrentVersion, OfficeNameProvider.GetOfficeNameWithVersionFor(ScalaModelVersion.CurrentVersion));
			AddItem((int) ScalaModelVersion.PreviousVersion, OfficeNameProvider.GetOfficeNameWithVersionFor(ScalaModelVersion.PreviousVersion));
			AddItem((int) ScalaModelVersion.PrePreviousVersion, OfficeNameProvider.GetOfficeNameWithVersionFor(ScalaModelVersion.PrePreviousVersion));

			// If no added key matched the view model's target, the first entry (the current
			// version) is picked instead.
			if (imageComboBoxEditTargetVersion.SelectedIndex == -1)
			{
				imageComboBoxEditTargetVersion.SelectedIndex = 0;
			}
		}
		
		private void AddItem(int key, string description)
		{
			var item = new ImageComboBoxItem();
			item.Value = key;
			item.Description = description;
			imageComboBoxEditTargetVersion.Properties.Items.Add(item);
			if (OfficeVersionSelected(key))
			{
				imageComboBoxEditTargetVersion.SelectedItem = item;
			}
		}

		private bool OfficeVersionSelected(int version)
		{
			return (int) _viewModel.TargetVersion == version;
		}

		private void ImageComboBoxEditTargetVersionSelectedIndexChanged(object sender, EventArgs e)
		{
			// EditValue is the int key stored by AddItem, so the OfficeVersion enum values must
			// match the model version numbers for this cast to give the intended version.
			_viewModel.TargetVersion = (Sop6MigrationViewModel.OfficeVersion) ((ImageComboBoxEdit) sender).EditValue;
		}

		private void CheckOverrideFileCheckedChanged(object sender, EventArgs e)
		{
			_viewModel.OverrideFiles = checkOverrideFile.Checked;
		}

		private void TrafficToolsHomepageLinkHyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			TrafficToolsHomepageLink.LinkVisited = true;
			Process.Start(e.Link);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (_communicationPipe != null)
			{
				// Disposing the writer also closes the pipe, so the list is sent once, before the
				// base closing logic runs.
				using (StreamWriter sw = new StreamWriter(_communicationPipe))
				{
					string migratedFiles = string.Join(";", _viewModel.MigratedFiles);
					sw.WriteLine(migratedFiles);
				}
			}
			base.OnFormClosing(e);
		}
	}
}
