/*
 * Event argument that carries one point, so handlers can read and replace a proposed position
 * through Position or pos.
 */
using System;
using System.Drawing;

namespace FixChart
{
	public class CurrentSelect : EventArgs
	{

        public Point pos;

        public CurrentSelect(Point s)
        {
            pos = s;
        }

        public Point Position
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value;
            }
        }



	}
}
