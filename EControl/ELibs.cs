/*
 * Static geometry helpers shared by the controls. Align computes where to place a box of one size
 * inside another for a ContentAlignment. CreateRoundRectPath builds a rounded outline that the
 * caller draws and must dispose.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace EControl
{
    public struct ELibs
    {
        /// <summary>
        /// Returns the top-left offset of content size t inside bounds b. Centered cases use
        /// integer division, so a bounds width of 100 and a content width of 31 give X = 34.
        /// Content larger than the bounds yields negative offsets. TopLeft and any value not listed
        /// fall through to (0, 0).
        /// </summary>
        public static Point Align(Size b, Size t, ContentAlignment a)
        {
            // Starting at (0, 0) means any axis that a case does not set stays at the top or left
            // edge.
            Point p = new Point(0, 0);
            switch (a)
            {
                case ContentAlignment.TopCenter:
                    p.X = (b.Width - t.Width) / 2;
                    break;
                case ContentAlignment.MiddleCenter:
                    p.X = (b.Width - t.Width) / 2;
                    p.Y = (b.Height - t.Height) / 2;
                    break;
                case ContentAlignment.MiddleLeft:
                    p.Y = (b.Height - t.Height) / 2;
                    break;
                case ContentAlignment.TopRight:
                    p.X = b.Width - t.Width;
                    break;
                case ContentAlignment.BottomCenter:
                    p.X = (b.Width - t.Width) / 2;
                    p.Y = b.Height - t.Height;
                    break;
                case ContentAlignment.BottomLeft:
                    p.Y = b.Height - t.Height;
                    break;
                case ContentAlignment.MiddleRight:
                    p.X = b.Width - t.Width;
                    p.Y = (b.Height - t.Height) / 2;
                    break;
                case ContentAlignment.BottomRight:
                    p.X = b.Width - t.Width;
                    p.Y = b.Height - t.Height;
                    break;
            }
            return p;
        }

        /// <summary>
        /// Builds a closed rectangle outline with corner arcs of the given size. Each straight edge
        /// starts and stops half a corner size in from the corners.
        /// </summary>
        public static GraphicsPath CreateRoundRectPath(Rectangle rect, Size size)
        {
            GraphicsPath p = new GraphicsPath();
            p.AddLine(rect.Left + size.Width / 2, rect.Top, rect.Right - size.Width / 2, rect.Top);
            // Each arc's bounding box is size itself, so a corner's radius is half of size. The
            // angles run clockwise from 270, and GraphicsPath joins each line to the next arc,
            // giving one connected figure.
            p.AddArc(rect.Right - size.Width, rect.Top, size.Width, size.Height, 270, 90);
            p.AddLine(rect.Right, rect.Top + size.Height / 2, rect.Right, rect.Bottom - size.Height / 2);
            p.AddArc(rect.Right - size.Width, rect.Bottom - size.Height, size.Width, size.Height, 0, 90);
            p.AddLine(rect.Right - size.Width / 2, rect.Bottom, rect.Left + size.Width / 2, rect.Bottom);
            p.AddArc(rect.Left, rect.Bottom - size.Height, size.Width, size.Height, 90, 90);
            p.AddLine(rect.Left, rect.Bottom - size.Height / 2, rect.Left, rect.Top + size.Height / 2);
            p.AddArc(rect.Left, rect.Top, size.Width, size.Height, 180, 90);
            return p;
        }
    }
}
