/*
 * A whole-page message for the first and last wizard pages: its Image in a band on the left, then
 * PageTitle in large bold type and PageText below it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WebMonDataImporterTool.Gui.Wizard
{
    public class InfoPage : UserControl
    {
        /// <summary>
        /// Image, PageTitle and PageText are only read in OnPaint, so each setter invalidates to
        /// show a change.
        /// </summary>
        private Image image;
        private string pageTitle;
        private string pageText;

        public InfoPage()
        {
            Dock = DockStyle.Fill;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public string PageTitle
        {
            get { return pageTitle; }
            set { pageTitle = value; Invalidate(); }
        }

        public string PageText
        {
            get { return pageText; }
            set { pageText = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A fixed 164-pixel band at full height; the texts start at x=176, leaving 12 pixels
            // between band and text.
            var band = new Rectangle(0, 0, 164, Height);
            e.Graphics.FillRectangle(SystemBrushes.Control, band);
            if (image != null)
            {
                // Drawing into the band rectangle scales the image to 164 by Height; with no image
                // the band stays filled in the control colour.
                e.Graphics.DrawImage(image, band);
            }
            using (var font = new Font(Font.FontFamily, 12, FontStyle.Bold))
            {
                // The title gets a 48-pixel-high box from y=16 and the body starts at y=72; both
                // widths are Width minus 188, so at 600 pixels wide the text wraps within 412.
                e.Graphics.DrawString(pageTitle, font, Brushes.Black, new RectangleF(176, 16, Width - 188, 48));
            }
            e.Graphics.DrawString(pageText, Font, Brushes.Black, new RectangleF(176, 72, Width - 188, Height - 84));
        }
    }
}
