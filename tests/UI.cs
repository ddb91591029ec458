/*
 * Drives WinForms controls in tests through reflection: it reads fields, calls methods by name,
 * turns chart grid points into pixels, and plays mouse and paint events on a control.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

// Reaches the protected members a user reaches through the mouse and the screen.
static class UI
{
    /// <summary>
    /// Lets lookups find both public and private instance members.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public static T Field<T>(object o, string name)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
        {
            // The lookup walks up the base types with DeclaredOnly, because private members of
            // base classes are not found when searching from the derived type.
            var f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
            if (f != null)
                return (T)f.GetValue(o);
        }
        throw new System.MissingFieldException(name);
    }

    public static object Call(object o, string name, params object[] args)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
        {
            // Two overloads declared under the same name in one type would make GetMethod throw an
            // ambiguous match.
            var m = t.GetMethod(name, Any | BindingFlags.DeclaredOnly);
            if (m != null)
                return m.Invoke(o, args);
        }
        throw new System.MissingMethodException(name);
    }

    public static Point Pixel(Control chart, Point grid)
    {
        // The chart must declare a CoordGrid2Real method that takes and returns a Point.
        return (Point)Call(chart, "CoordGrid2Real", grid);
    }

    public static void Drag(Control chart, Point fromGrid, Point toGrid)
    {
        // Plays the same order a real pointer follows: hover, press, move, release, each at the
        // pixel for its grid point.
        Mouse(chart, "OnMouseMove", Pixel(chart, fromGrid));
        Mouse(chart, "OnMouseDown", Pixel(chart, fromGrid));
        Mouse(chart, "OnMouseMove", Pixel(chart, toGrid));
        Mouse(chart, "OnMouseUp", Pixel(chart, toGrid));
    }

    public static void Mouse(Control c, string handler, Point p)
    {
        // The method is looked up on Control, but Invoke calls the chart's override, with the left
        // button, one click and no wheel delta.
        typeof(Control).GetMethod(handler, Any).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
    }

    public static Bitmap Paint(Control c)
    {
        // The caller owns the bitmap and must dispose it.
        var bmp = new Bitmap(c.Width, c.Height);
        using (var g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            // The paint call gets the whole control as its clip rectangle on a white background.
            typeof(Control).GetMethod("OnPaint", Any).Invoke(c, new object[] { new PaintEventArgs(g, new Rectangle(Point.Empty, c.Size)) });
        }
        return bmp;
    }
}
