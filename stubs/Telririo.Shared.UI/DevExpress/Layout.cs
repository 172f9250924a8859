// Stand-in for DevExpress (not served): the layout control and its items. The control is a panel that holds its
// controls where they are placed; the items name them, and enabling an item or group enables its controls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraLayout
{
    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        public CustomizationFormOptions OptionsCustomizationForm { get; } = new CustomizationFormOptions();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public class CustomizationFormOptions
        {
            public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
        }
    }

    public abstract class BaseLayoutItem : ISupportInitialize
    {
        private bool _enabled = true;

        public string Name { get; set; }
        /// <summary>
        /// Location and Size are only stored: unlike DevExpress, the item neither places nor sizes
        /// its Control, which keeps its own bounds.
        /// </summary>
        public Point Location { get; set; }
        public Size Size { get; set; }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnEnabledChanged(value);
            }
        }

        protected abstract void OnEnabledChanged(bool enabled);

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public string CustomizationFormText { get; set; }
        /// <summary>
        /// Nothing draws this text beside the control, as DevExpress would.
        /// </summary>
        public string Text { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;

        protected override void OnEnabledChanged(bool enabled)
        {
            if (Control != null)
                Control.Enabled = enabled;
        }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutItemCollection Items { get; } = new LayoutItemCollection();

        protected override void OnEnabledChanged(bool enabled)
        {
            foreach (var item in Items)
                item.Enabled = enabled;
        }

        public class LayoutItemCollection : List<BaseLayoutItem>
        {
            public new void AddRange(IEnumerable<BaseLayoutItem> items) => base.AddRange(items);
        }
    }
}
