/*
 * The band at the top of a wizard page: its Text in bold on the left and its Image on the right.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WebMonDataImporterTool.Gui.Wizard
{
    public class Header : UserControl
    {
        /// <summary>
        /// Drawn by OnPaint only when not null; setting it through Image repaints at once.
        /// </summary>
        private Image image;

        public Header()
        {
            Dock = DockStyle.Top;
            Height = 64;
            // The text width and the image position are taken from Width, so a resize has to
            // repaint the whole control.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var font = new Font(Font, FontStyle.Bold))
            {
                // The text box stops 90 pixels before the right edge, which keeps it clear of the
                // 48-pixel image drawn 60 pixels in.
                e.Graphics.DrawString(Text, font, SystemBrushes.ControlText, new RectangleF(12, 12, Width - 90, Height - 16));
            }
            if (image != null)
            {
                e.Graphics.DrawImage(image, new Rectangle(Width - 60, 8, 48, 48));
            }
            // A one-pixel separator along the bottom row.
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }
    }
}
