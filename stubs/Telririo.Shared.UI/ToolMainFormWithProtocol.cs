// Stand-in for the maker's shared tool window (Telririo.Shared.UI): the header with the tool's description, an input
// tab offering files or a folder and the tool's options, an output tab with the protocol of the run, and the run and
// close buttons.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Telririo.Shared.UI.ViewModel;

namespace Telririo.Shared.UI
{
    public class ToolMainFormWithProtocol : XtraForm
    {
        private readonly ToolsViewModel _viewModel;
        protected readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
        protected readonly TabPage TabPageInput = new TabPage();
        protected readonly TabPage TabPageOutput = new TabPage();
        protected readonly PanelControl panelControl1 = new PanelControl { Dock = DockStyle.Top, Height = 97 };
        protected readonly PanelControl panelControl2 = new PanelControl { Dock = DockStyle.Bottom, Height = 38 };
        protected readonly PanelControl panelControl3 = new PanelControl { Dock = DockStyle.Top, Height = 0 };
        protected readonly PanelControl panelControl4 = new PanelControl { Dock = DockStyle.Top, Height = 0 };
        protected readonly PanelControl panelControl5 = new PanelControl { Dock = DockStyle.Top, Height = 18 };
        protected readonly PanelControl panelControl6 = new PanelControl { Width = 0 };
        protected readonly LabelControl labelControlHeader = new LabelControl { Dock = DockStyle.Fill, AutoSize = false, Padding = new Padding(8) };
        protected readonly SimpleButton ButtonDoWork = new SimpleButton { Width = 120, Height = 28, TextImageRelation = TextImageRelation.ImageBeforeText };
        protected readonly SimpleButton buttonClose = new SimpleButton { Width = 80, Height = 28 };
        protected readonly LayoutControl layoutControl1 = new LayoutControl { Dock = DockStyle.Fill };
        protected readonly LayoutControlGroup layoutControlGroup1 = new LayoutControlGroup();
        protected readonly GroupControl groupControlInputFiles = new GroupControl { Visible = false };
        protected readonly RadioButton RadioButtonFiles = new RadioButton { Text = "Files", Location = new Point(12, 12), AutoSize = true, Checked = true };
        protected readonly ButtonEdit InputFileTextEdit1 = new ButtonEdit { Location = new Point(24, 36) };
        protected readonly TextEdit InputFileTextEdit2 = new TextEdit { Visible = false };
        protected readonly RadioButton radioButton2 = new RadioButton { Text = "Folder", Location = new Point(12, 68), AutoSize = true };
        protected readonly ButtonEdit InputFolderTextEdit = new ButtonEdit { Location = new Point(24, 92) };
        protected readonly ButtonEdit buttonEdit1 = new ButtonEdit { Visible = false };
        protected readonly LayoutControlItem layoutControlItemRadioFile = new LayoutControlItem();
        protected readonly LayoutControlItem layoutControlItemRadioFolder = new LayoutControlItem();
        protected readonly LayoutControlItem LayoutItemInputFile = new LayoutControlItem();
        protected readonly LayoutControlItem LayoutItemInputFile1 = new LayoutControlItem();
        protected readonly LayoutControlItem LayoutItemInputFile2 = new LayoutControlItem();
        protected readonly LayoutControlItem LayoutItemFolder = new LayoutControlItem();
        protected readonly GroupBox groupBoxOptions = new GroupBox { Location = new Point(12, 128), Visible = false };
        protected readonly LayoutControl layoutControl4 = new LayoutControl { Dock = DockStyle.Fill };
        protected readonly LayoutControlGroup layoutControlGroupOptions = new LayoutControlGroup();
        protected readonly LayoutControlItem layoutControlItemOptions = new LayoutControlItem();
        protected readonly ProtocolUserControl protocolUserControl1 = new ProtocolUserControl { Dock = DockStyle.Fill };

        public ToolMainFormWithProtocol()
            : this(null)
        {
        }

        public ToolMainFormWithProtocol(ToolsViewModel viewModel)
        {
            _viewModel = viewModel;
            SuspendLayout();
            panelControl1.Controls.Add(labelControlHeader);
            panelControl2.Controls.AddRange(new Control[] { ButtonDoWork, buttonClose, panelControl6 });
            groupBoxOptions.Controls.Add(layoutControl4);
            layoutControl1.Controls.AddRange(new Control[] { RadioButtonFiles, InputFileTextEdit1, InputFileTextEdit2, radioButton2, InputFolderTextEdit, buttonEdit1, groupBoxOptions, groupControlInputFiles });
            TabPageInput.Controls.Add(layoutControl1);
            TabPageOutput.Controls.Add(protocolUserControl1);
            tabControl.TabPages.AddRange(new[] { TabPageInput, TabPageOutput });
            Controls.AddRange(new Control[] { tabControl, panelControl5, panelControl4, panelControl3, panelControl1, panelControl2 });

            layoutControlItemRadioFile.Control = RadioButtonFiles;
            LayoutItemInputFile1.Control = InputFileTextEdit1;
            LayoutItemInputFile2.Control = InputFileTextEdit2;
            layoutControlItemRadioFolder.Control = radioButton2;
            LayoutItemFolder.Control = InputFolderTextEdit;
            LayoutItemInputFile.Control = buttonEdit1;
            layoutControlItemOptions.Control = groupBoxOptions;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItemRadioFile, LayoutItemInputFile1, layoutControlItemRadioFolder, LayoutItemFolder });

            labelControlHeader.Text = viewModel?.ToolDescription;
            ButtonDoWork.Text = viewModel?.WorkAction;
            radioButton2.Visible = InputFolderTextEdit.Visible = viewModel?.EnableFolderInput ?? false;
            InputFileTextEdit1.ButtonClick += (sender, e) => BrowseFiles();
            InputFolderTextEdit.ButtonClick += (sender, e) => BrowseFolder();
            ButtonDoWork.Click += (sender, e) => RunTool();
            buttonClose.Click += (sender, e) => Close();
            Resize += (sender, e) => ArrangeControls();
            ResumeLayout(false);
        }

        /// <summary>
        /// Labels the options with their layout items' texts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (var item in layoutControlGroupOptions.Items.OfType<LayoutControlItem>().Where(item => item.TextVisible && item.Control?.Parent != null))
            {
                item.Control.Parent.Controls.Add(new Label { Text = item.Text, AutoSize = true, Location = new Point(12, item.Control.Top + 3) });
            }

            ArrangeControls();
        }

        private void ArrangeControls()
        {
            var width = Math.Max(200, ClientSize.Width - 60);
            InputFileTextEdit1.Width = InputFolderTextEdit.Width = width;
            groupBoxOptions.Width = width + 12;
            groupBoxOptions.Height = 90;
            foreach (Control option in layoutControl4.Controls)
            {
                option.Width = Math.Max(50, layoutControl4.ClientSize.Width - option.Left - 12);
            }

            buttonClose.Location = new Point(panelControl2.ClientSize.Width - buttonClose.Width - 8, 5);
            ButtonDoWork.Location = new Point(buttonClose.Left - ButtonDoWork.Width - 8, 5);
        }

        /// <summary>
        /// Shows the options group with the tool's own settings.
        /// </summary>
        protected void EnableOptionsControl()
        {
            groupBoxOptions.Visible = true;
        }

        private void BrowseFiles()
        {
            using (var dialog = new OpenFileDialog { Filter = _viewModel.InputFileExtension, Multiselect = _viewModel.InputFilesAllowMultiSelect })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    InputFileTextEdit1.Text = string.Join(",", dialog.FileNames);
                    RadioButtonFiles.Checked = true;
                }
            }
        }

        private void BrowseFolder()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    InputFolderTextEdit.Text = dialog.SelectedPath;
                    radioButton2.Checked = true;
                }
            }
        }

        /// <summary>
        /// Takes the chosen files or the folder's files as input, runs the tool and shows its protocol.
        /// </summary>
        protected void RunTool()
        {
            _viewModel.InputFilePathes.Clear();
            if (radioButton2.Checked)
            {
                if (Directory.Exists(InputFolderTextEdit.Text))
                    _viewModel.InputFilePathes.AddRange(Directory.GetFiles(InputFolderTextEdit.Text));
            }
            else
            {
                _viewModel.InputFilePathes.AddRange(InputFileTextEdit1.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(file => file.Trim()));
                if (_viewModel.InputFilePathes.Count == 0)
                    _viewModel.InputFilePathes.Add(string.Empty);
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                _viewModel.Run();
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            protocolUserControl1.Show(_viewModel.CompositeFeedback);
            tabControl.SelectedTab = TabPageOutput;
        }
    }

    /// <summary>
    /// The protocol of a run, one line each, errors in red.
    /// </summary>
    public class ProtocolUserControl : UserControl
    {
        private readonly ListBox _lines = new ListBox { Dock = DockStyle.Fill, DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 16, HorizontalScrollbar = true };
        private CompositeFeedback _feedback;

        public ProtocolUserControl()
        {
            Controls.Add(_lines);
            _lines.DrawItem += DrawLine;
        }

        public ListBox.ObjectCollection Lines => _lines.Items;

        public void Show(CompositeFeedback feedback)
        {
            _feedback = feedback;
            _lines.Items.Clear();
            _lines.Items.AddRange(feedback.Lines.Cast<object>().ToArray());
        }

        private void DrawLine(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            e.DrawBackground();
            var line = (string)_lines.Items[e.Index];
            var color = _feedback != null && _feedback.Errors.Contains(line) ? Color.Red : e.ForeColor;
            TextRenderer.DrawText(e.Graphics, line, e.Font, e.Bounds, color, TextFormatFlags.Left);
        }
    }
}
