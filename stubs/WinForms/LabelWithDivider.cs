// Stand-in for the host's LabelWithDivider: a label followed by a horizontal divider line.
using System.Drawing;

namespace System.Windows.Forms
{
    public class LabelWithDivider : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = TextRenderer.MeasureText(e.Graphics, Text, Font).Width + 4, y = Height / 2;
            if (x < Width)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
            }
        }
    }
}
