// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: only the popup view settings the designer writes.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus
    }

    public class GridView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public int DetailHeight { get; set; }
        /// <summary>
        /// Defaults to None in this stub, while DevExpress defaults to CellFocus.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public SelectionOptions OptionsSelection { get; } = new SelectionOptions();
        public ViewOptions OptionsView { get; } = new ViewOptions();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public class SelectionOptions
        {
            public bool EnableAppearanceFocusedCell { get; set; } = true;
        }

        public class ViewOptions
        {
            public bool ShowGroupPanel { get; set; } = true;
        }
    }
}
