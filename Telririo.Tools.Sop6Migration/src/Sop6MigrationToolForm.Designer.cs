namespace Telririo.Tools.Sop6Migration
{
	partial class Sop6MigrationToolForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTargetVersion;
		private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditTargetVersion;
		private DevExpress.XtraEditors.CheckEdit checkOverrideFile;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraEditors.HyperlinkLabelControl TrafficToolsHomepageLink;
		private DevExpress.XtraEditors.LabelControl ProgramVersionLabel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sop6MigrationToolForm));
			this.imageComboBoxEditTargetVersion = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.layoutControlItemTargetVersion = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkOverrideFile = new DevExpress.XtraEditors.CheckEdit();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.ProgramVersionLabel = new DevExpress.XtraEditors.LabelControl();
			this.TrafficToolsHomepageLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).BeginInit();
			this.layoutControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOptions)).BeginInit();
			this.groupBoxOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRadioFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRadioFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControlInputFiles)).BeginInit();
			this.groupControlInputFiles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemInputFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemInputFile1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			this.TabPageOutput.SuspendLayout();
			this.TabPageInput.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemInputFile2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFolderTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFileTextEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFileTextEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditTargetVersion.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTargetVersion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkOverrideFile.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControlGroupOptions
			// 
			this.layoutControlGroupOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTargetVersion,
            this.layoutControlItem1});
			this.layoutControlGroupOptions.Size = new System.Drawing.Size(760, 144);
			// 
			// layoutControl4
			// 
			this.layoutControl4.Controls.Add(this.checkOverrideFile);
			this.layoutControl4.Controls.Add(this.imageComboBoxEditTargetVersion);
			this.layoutControl4.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(350, 207, 250, 350);
			this.layoutControl4.Size = new System.Drawing.Size(760, 144);
			// 
			// layoutControlItemOptions
			// 
			this.layoutControlItemOptions.Size = new System.Drawing.Size(770, 168);
			// 
			// groupBoxOptions
			// 
			this.groupBoxOptions.Size = new System.Drawing.Size(766, 164);
			// 
			// panelControl6
			// 
			this.panelControl6.Location = new System.Drawing.Point(688, 5);
			// 
			// protocolUserControl1
			// 
			this.protocolUserControl1.Size = new System.Drawing.Size(564, 308);
			// 
			// panelControl5
			// 
			this.panelControl5.Appearance.BackColor = System.Drawing.Color.FromArgb(250, 251, 255);
			this.panelControl5.Appearance.Options.UseBackColor = true;
			this.panelControl5.Location = new System.Drawing.Point(0, 97);
			this.panelControl5.Size = new System.Drawing.Size(792, 18);
			this.panelControl5.Visible = false;
			// 
			// panelControl4
			// 
			this.panelControl4.Size = new System.Drawing.Size(792, 0);
			// 
			// groupControlInputFiles
			// 
			this.groupControlInputFiles.Size = new System.Drawing.Size(790, 308);
			// 
			// LayoutItemFolder
			// 
			this.LayoutItemFolder.Enabled = true;
			this.LayoutItemFolder.Size = new System.Drawing.Size(746, 40);
			// 
			// LayoutItemInputFile
			// 
			this.LayoutItemInputFile.Size = new System.Drawing.Size(746, 40);
			// 
			// LayoutItemInputFile1
			// 
			this.LayoutItemInputFile1.Size = new System.Drawing.Size(770, 40);
			// 
			// panelControl3
			// 
			this.panelControl3.Size = new System.Drawing.Size(792, 0);
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.TrafficToolsHomepageLink);
			this.panelControl2.Controls.Add(this.ProgramVersionLabel);
			this.panelControl2.Size = new System.Drawing.Size(792, 38);
			this.panelControl2.Controls.SetChildIndex(this.buttonClose, 0);
			this.panelControl2.Controls.SetChildIndex(this.panelControl6, 0);
			this.panelControl2.Controls.SetChildIndex(this.ButtonDoWork, 0);
			this.panelControl2.Controls.SetChildIndex(this.ProgramVersionLabel, 0);
			this.panelControl2.Controls.SetChildIndex(this.TrafficToolsHomepageLink, 0);
			// 
			// TabPageOutput
			// 
			this.TabPageOutput.Size = new System.Drawing.Size(564, 308);
			// 
			// TabPageInput
			// 
			this.TabPageInput.Size = new System.Drawing.Size(790, 308);
			// 
			// labelControlHeader
			// 
			this.labelControlHeader.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
			this.labelControlHeader.Appearance.Options.UseFont = true;
			this.labelControlHeader.Appearance.Options.UseTextOptions = true;
			this.labelControlHeader.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.labelControlHeader.Size = new System.Drawing.Size(782, 84);
			// 
			// panelControl1
			// 
			this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(219, 225, 231);
			this.panelControl1.Appearance.Options.UseBackColor = true;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl1.Size = new System.Drawing.Size(792, 97);
			// 
			// InputFolderTextEdit
			// 
			this.InputFolderTextEdit.Properties.ReadOnly = true;
			this.InputFolderTextEdit.Size = new System.Drawing.Size(742, 20);
			// 
			// InputFileTextEdit2
			// 
			this.InputFileTextEdit2.Size = new System.Drawing.Size(766, 20);
			// 
			// ButtonDoWork
			// 
			this.ButtonDoWork.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ButtonDoWork.ImageOptions.Image")));
			this.ButtonDoWork.Location = new System.Drawing.Point(452, 5);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(700, 5);
			// 
			// InputFileTextEdit1
			// 
			this.InputFileTextEdit1.Properties.ReadOnly = true;
			this.InputFileTextEdit1.Size = new System.Drawing.Size(742, 20);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.Size = new System.Drawing.Size(790, 308);
			// 
			// layoutControl1
			// 
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(480, 172, 250, 350);
			this.layoutControl1.Size = new System.Drawing.Size(790, 308);
			this.layoutControl1.Controls.SetChildIndex(this.InputFolderTextEdit, 0);
			this.layoutControl1.Controls.SetChildIndex(this.buttonEdit1, 0);
			this.layoutControl1.Controls.SetChildIndex(this.InputFileTextEdit2, 0);
			this.layoutControl1.Controls.SetChildIndex(this.InputFileTextEdit1, 0);
			this.layoutControl1.Controls.SetChildIndex(this.RadioButtonFiles, 0);
			this.layoutControl1.Controls.SetChildIndex(this.radioButton2, 0);
			this.layoutControl1.Controls.SetChildIndex(this.groupBoxOptions, 0);
			// 
			// imageComboBoxEditTargetVersion
			// 
			this.imageComboBoxEditTargetVersion.Location = new System.Drawing.Point(59, 12);
			this.imageComboBoxEditTargetVersion.Name = "imageComboBoxEditTargetVersion";
			this.imageComboBoxEditTargetVersion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.imageComboBoxEditTargetVersion.Size = new System.Drawing.Size(689, 20);
			this.imageComboBoxEditTargetVersion.StyleController = this.layoutControl4;
			this.imageComboBoxEditTargetVersion.TabIndex = 4;
			this.imageComboBoxEditTargetVersion.SelectedIndexChanged += new System.EventHandler(this.ImageComboBoxEditTargetVersionSelectedIndexChanged);
			// 
			// layoutControlItemTargetVersion
			// 
			this.layoutControlItemTargetVersion.Control = this.imageComboBoxEditTargetVersion;
			this.layoutControlItemTargetVersion.CustomizationFormText = "Version";
			this.layoutControlItemTargetVersion.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemTargetVersion.Name = "layoutControlItemTargetVersion";
			this.layoutControlItemTargetVersion.Size = new System.Drawing.Size(740, 24);
			this.layoutControlItemTargetVersion.Text = "Version";
			this.layoutControlItemTargetVersion.TextSize = new System.Drawing.Size(35, 13);
			// 
			// checkOverrideFile
			// 
			this.checkOverrideFile.Location = new System.Drawing.Point(12, 36);
			this.checkOverrideFile.Name = "checkOverrideFile";
			this.checkOverrideFile.Properties.Caption = "Overwrite file(s)";
			this.checkOverrideFile.Size = new System.Drawing.Size(736, 20);
			this.checkOverrideFile.StyleController = this.layoutControl4;
			this.checkOverrideFile.TabIndex = 5;
			this.checkOverrideFile.CheckedChanged += new System.EventHandler(this.CheckOverrideFileCheckedChanged);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.checkOverrideFile;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(740, 100);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// ProgramVersionLabel
			// 
			this.ProgramVersionLabel.Location = new System.Drawing.Point(8, 12);
			this.ProgramVersionLabel.Name = "ProgramVersionLabel";
			this.ProgramVersionLabel.Size = new System.Drawing.Size(47, 13);
			this.ProgramVersionLabel.TabIndex = 12;
			this.ProgramVersionLabel.Text = "Build: N/A";
			// 
			// TrafficToolsHomepageLink
			// 
			this.TrafficToolsHomepageLink.Cursor = System.Windows.Forms.Cursors.Hand;
			this.TrafficToolsHomepageLink.LineVisible = true;
			this.TrafficToolsHomepageLink.Location = new System.Drawing.Point(169, 12);
			this.TrafficToolsHomepageLink.Name = "TrafficToolsHomepageLink";
			this.TrafficToolsHomepageLink.Size = new System.Drawing.Size(123, 13);
			this.TrafficToolsHomepageLink.TabIndex = 13;
			this.TrafficToolsHomepageLink.Text = "<href=https://traffic-tools.example>Visit Traffic Tools Website" +
    "</href>";
			this.TrafficToolsHomepageLink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.TrafficToolsHomepageLinkHyperlinkClick);
			// 
			// Sop6MigrationToolForm
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(250, 251, 255);
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 486);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("Sop6MigrationToolForm.IconOptions.Icon")));
			this.MinimumSize = new System.Drawing.Size(794, 513);
			this.Name = "Sop6MigrationToolForm";
			this.Text = "Ixlaria® - Traffic Tools - SOP6 Migration Tool 8.0";
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).EndInit();
			this.layoutControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOptions)).EndInit();
			this.groupBoxOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRadioFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRadioFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControlInputFiles)).EndInit();
			this.groupControlInputFiles.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemInputFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemInputFile1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.panelControl2.PerformLayout();
			this.TabPageOutput.ResumeLayout(false);
			this.TabPageInput.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LayoutItemInputFile2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFolderTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFileTextEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InputFileTextEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditTargetVersion.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTargetVersion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkOverrideFile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
