// Stand-in for the host's FlexGridEx (C1FlexGrid plus storable column settings).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using C1.Win.C1FlexGrid;

namespace Jalbeno.Framework.Forms
{
    public class FlexGridEx : C1FlexGrid
    {
        public FlexGridEx()
        {
        }

        public FlexGridEx(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>Name, position, visibility and width of every named column.</summary>
        public List<FlexGridColumnSettings> GetGridColumnSettings() =>
            Cols.Where(c => !string.IsNullOrEmpty(c.Name))
                .Select(c => new FlexGridColumnSettings { Name = c.Name, Index = c.Index, Visible = c.Visible, Width = c.Width })
                .ToList();

        /// <summary>Applies visibility and width to the columns with the stored names; null keeps the layout.</summary>
        public void ApplyGridColumnSettings(List<FlexGridColumnSettings> settings)
        {
            if (settings == null)
            {
                return;
            }
            foreach (var setting in settings)
            {
                var column = Cols[setting.Name];
                if (column != null)
                {
                    column.Visible = setting.Visible;
                    column.Width = setting.Width;
                }
            }
            Invalidate();
        }
    }
}
