/*
 * Fills rounded rectangles with GDI+ by painting four corner circles and three overlapping bars,
 * all with the same brush.
 */
using System.Drawing;

namespace FixChart
{
	public class EGDI
	{
		/// <summary>
		/// Each corner circle spans 2*Radius, a full-width band covers Top+Radius to Bottom-Radius,
		/// and top and bottom strips of height 2*Radius run between the corner centres; radius 5 on
		/// a 40x20 rectangle gives a band from y 5 to 15 and strips from x 5 to 35.
		/// </summary>
		public void FillRoundRectangle(Graphics g , Brush brush , Rectangle r , int Radius)
		{
			g.FillEllipse(brush , r.Left , r.Top , 2*Radius , 2*Radius);
			g.FillEllipse(brush , r.Left , r.Top+r.Height-2*Radius , 2*Radius ,2*Radius);
			g.FillEllipse(brush , r.Left+r.Width-2*Radius , r.Top , 2*Radius , 2*Radius);
			g.FillEllipse(brush , r.Left+r.Width-2*Radius , r.Top+r.Height-2*Radius , 2*Radius , 2*Radius);
			g.FillRectangle(brush , r.Left , r.Top+Radius , r.Width , r.Height -2*Radius);
			g.FillRectangle(brush , r.Left+Radius , r.Top , r.Width-2*Radius , 2*Radius);
			g.FillRectangle(brush , r.Left+Radius , r.Top+r.Height-2*Radius , r.Width-2*Radius , 2*Radius);
		}

	}
}
