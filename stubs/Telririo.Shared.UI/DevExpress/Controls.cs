// Stand-in for DevExpress (not served): the editors and panels the migration tool's window uses, built on WinForms
// controls, with the members it calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils
{
    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>
    /// Colours and font of a control; they apply when their Use option is set.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Control _owner;

        public AppearanceObject(Control owner)
        {
            _owner = owner;
        }

        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        /// <summary>
        /// Appearance values reach the owning control only when Apply is called (at form load,
        /// panel EndInit or label creation), so changing them afterwards shows nothing here,
        /// whereas DevExpress applies an appearance change at once.
        /// </summary>
        internal void Apply()
        {
            if (Options.UseBackColor)
                _owner.BackColor = BackColor;
            if (Options.UseFont && Font != null)
                _owner.Font = Font;
        }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Combo,
        Ellipsis
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    public class ImageComboBoxItem
    {
        public object Value { get; set; }
        public string Description { get; set; }

        public override string ToString() => Description;
    }
}

namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
    }

    /// <summary>
    /// The settings of an editor.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject(this);
            IconOptions = new FormIconOptions(this);
        }

        public AppearanceObject Appearance { get; }
        public FormIconOptions IconOptions { get; }

        protected override void OnLoad(EventArgs e)
        {
            Appearance.Apply();
            base.OnLoad(e);
        }

        public class FormIconOptions
        {
            private readonly Form _owner;

            public FormIconOptions(Form owner)
            {
                _owner = owner;
            }

            public Icon Icon
            {
                get => _owner.Icon;
                set => _owner.Icon = value ?? _owner.Icon;
            }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Appearance.Apply();
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            Appearance = new AppearanceObject(this);
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; }

        protected override void OnCreateControl()
        {
            Appearance.Apply();
            if (Appearance.TextOptions.WordWrap == WordWrap.Wrap)
                AutoSize = false;
            base.OnCreateControl();
        }
    }

    /// <summary>
    /// A label whose text holds a link as &lt;href=address&gt;caption&lt;/href&gt;; a click raises
    /// HyperlinkClick with the address.
    /// </summary>
    public class HyperlinkLabelControl : LinkLabel
    {
        private static readonly Regex HrefPattern = new Regex("<href=(?<link>[^>]*)>(?<caption>.*?)</href>");
        private string _link;

        public event HyperlinkClickEventHandler HyperlinkClick;

        public bool LineVisible
        {
            get => LinkBehavior != LinkBehavior.NeverUnderline;
            set => LinkBehavior = value ? LinkBehavior.AlwaysUnderline : LinkBehavior.NeverUnderline;
        }

        public override string Text
        {
            get => base.Text;
            set
            {
                var match = HrefPattern.Match(value ?? string.Empty);
                // Only the first href's address is kept, and the whole label acts as one link, so
                // a click anywhere reports that address (or null when the text has no href);
                // DevExpress reports the link actually clicked and raises nothing for plain text.
                _link = match.Success ? match.Groups["link"].Value : null;
                base.Text = match.Success ? HrefPattern.Replace(value, "${caption}") : value;
            }
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = _link });
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }
        public IStyleController StyleController { get; set; }

        public class RepositoryItemTextEdit : RepositoryItem
        {
            private readonly TextBox _owner;

            public RepositoryItemTextEdit(TextBox owner)
            {
                _owner = owner;
            }

            public bool ReadOnly
            {
                get => _owner.ReadOnly;
                set => _owner.ReadOnly = value;
            }
        }
    }

    /// <summary>
    /// A text editor with a button at its right end that raises ButtonClick.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        public ButtonEdit()
        {
            var button = new Button { Text = "...", Dock = DockStyle.Right, Width = 24, Cursor = Cursors.Default };
            button.Click += (sender, e) => ButtonClick?.Invoke(this, e);
            Controls.Add(button);
        }

        /// <summary>
        /// Raised with plain EventArgs by the single fixed "..." button, whereas DevExpress passes
        /// ButtonPressedEventArgs naming the pressed button from Properties.Buttons.
        /// </summary>
        public event EventHandler ButtonClick;
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions = new ButtonImageOptions(this);
        }

        public ButtonImageOptions ImageOptions { get; }

        public class ButtonImageOptions
        {
            private readonly Button _owner;

            public ButtonImageOptions(Button owner)
            {
                _owner = owner;
            }

            public Image Image
            {
                get => _owner.Image;
                set => _owner.Image = value;
            }
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }
        public IStyleController StyleController { get; set; }

        public class RepositoryItemCheckEdit : RepositoryItem
        {
            private readonly CheckBox _owner;

            public RepositoryItemCheckEdit(CheckBox owner)
            {
                _owner = owner;
            }

            public string Caption
            {
                get => _owner.Text;
                set => _owner.Text = value;
            }
        }
    }

    /// <summary>
    /// A drop-down list of ImageComboBoxItems; EditValue is the selected item's Value.
    /// </summary>
    public class ImageComboBoxEdit : ComboBox
    {
        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemImageComboBox(this);
        }

        public RepositoryItemImageComboBox Properties { get; }
        public IStyleController StyleController { get; set; }
        /// <summary>
        /// Read-only here; in DevExpress EditValue can also be set, which selects the item holding
        /// that value.
        /// </summary>
        public object EditValue => (SelectedItem as ImageComboBoxItem)?.Value;

        /// <summary>
        /// An object that is not one of the items leaves the selection as it is.
        /// </summary>
        public new object SelectedItem
        {
            get => base.SelectedItem;
            set
            {
                if (Items.Contains(value))
                    base.SelectedItem = value;
            }
        }

        public class RepositoryItemImageComboBox : RepositoryItem
        {
            private readonly ComboBox _owner;

            public RepositoryItemImageComboBox(ComboBox owner)
            {
                _owner = owner;
            }

            public ComboBox.ObjectCollection Items => _owner.Items;
            /// <summary>
            /// The list is only stored and no button is drawn for its entries, unlike DevExpress,
            /// where each EditorButton added here appears on the editor.
            /// </summary>
            public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        }
    }
}
