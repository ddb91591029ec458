/*
 * Checks the EControl parts by painting each into a bitmap with UI.Paint and sampling pixels, with
 * UI.Mouse driving the mouse handlers between paints. It also checks how ETemperature clamps and
 * fills and how AssemblySliderList stacks its sliders and raises events. The last test covers the
 * box positions that ELibs.Align gives.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EControl;
using Xunit;

public class EControlTests
{
    /// <summary>
    /// Pure white is excluded, so a white background pixel is not counted as grey.
    /// </summary>
    static bool Grey(Color c) { return c.R == c.G && c.G == c.B && c.R < 255; }

    // libgdiplus blends the gradients unevenly, so each state is told by its hue.
    [Fact]
    public void ArrowButtonPaintsItsStates()
    {
        var arrow = new ArrowButton { Size = new Size(20, 20) };
        // On a left arrow (2, 2) is white and (16, 2) is shaded; turning the arrow right swaps the
        // two corners.
        Color normal = UI.Paint(arrow).GetPixel(16, 2);
        Assert.Equal(Color.White.ToArgb(), UI.Paint(arrow).GetPixel(2, 2).ToArgb());
        UI.Mouse(arrow, "OnMouseEnter", Point.Empty);
        Color entered = UI.Paint(arrow).GetPixel(16, 2);
        UI.Mouse(arrow, "OnMouseDown", Point.Empty);
        Color pressed = UI.Paint(arrow).GetPixel(16, 2);
        arrow.Enabled = false;
        Color disabled = UI.Paint(arrow).GetPixel(16, 2);
        // Normal and disabled are both grey but not the same shade; hover leans blue and pressed
        // leans green.
        Assert.True(Grey(normal) && Grey(disabled) && normal != disabled);
        Assert.True(entered.B > entered.G && entered.G > entered.R);
        Assert.True(pressed.G > pressed.R && pressed.R > pressed.B);

        arrow.Direction = ArrowButton.ArrowDirection.Right;
        Assert.Equal(Color.White.ToArgb(), UI.Paint(arrow).GetPixel(16, 2).ToArgb());
        Assert.True(Grey(UI.Paint(arrow).GetPixel(2, 2)));
    }

    [Fact]
    public void IconButtonPaintsItsStates()
    {
        var button = new IconButton { Size = new Size(40, 40) };
        Assert.Equal(Color.White.ToArgb(), UI.Paint(button).GetPixel(20, 20).ToArgb());
        UI.Mouse(button, "OnMouseEnter", Point.Empty);
        Assert.Equal(Color.Yellow.ToArgb(), UI.Paint(button).GetPixel(20, 20).ToArgb());
        UI.Mouse(button, "OnMouseDown", Point.Empty);
        Assert.Equal(Color.Blue.ToArgb(), UI.Paint(button).GetPixel(20, 20).ToArgb());
        button.HasSelect = true;
        // The selection mark is drawn at the left edge, away from the centre pixel.
        Assert.Equal(Color.LawnGreen.ToArgb(), UI.Paint(button).GetPixel(1, 20).ToArgb());
        button.Enabled = false;
        Assert.Equal(Color.Gray.ToArgb(), UI.Paint(button).GetPixel(20, 20).ToArgb());

        var image = new Bitmap(10, 10);
        using (var g = Graphics.FromImage(image))
            g.Clear(Color.Red);
        button.ImageDisable = image;
        Bitmap painted = UI.Paint(button);
        // The disabled image covers (16, 16) but not (10, 10) of the 40×40 button.
        Assert.Equal(Color.Red.ToArgb(), painted.GetPixel(16, 16).ToArgb());
        Assert.Equal(Color.White.ToArgb(), painted.GetPixel(10, 10).ToArgb());
    }

    [Fact]
    public void ETemperatureClampsAndPaintsTheFilledPart()
    {
        var bar = new ETemperature { Size = new Size(100, 20) };
        bar.Value = 150;
        // Values are clamped into 0 to 100 on both sides.
        Assert.Equal(100, bar.Value);
        bar.Value = -5;
        Assert.Equal(0, bar.Value);

        bar.Value = 60;
        Bitmap painted = UI.Paint(bar);
        // At 60 on a 100-pixel bar, x = 30 lies in the filled part and x = 80 in the light grey
        // rest.
        Assert.NotEqual(Color.LightGray.ToArgb(), painted.GetPixel(30, 15).ToArgb());
        Assert.Equal(Color.LightGray.ToArgb(), painted.GetPixel(80, 15).ToArgb());

        bar.Value = 100;
        // A full value fills the bar up to the last pixels before its right edge.
        Assert.NotEqual(Color.White.ToArgb(), UI.Paint(bar).GetPixel(bar.Width - 3, 15).ToArgb());
    }

    [Fact]
    public void AssemblySliderListStacksOneSliderPerItem()
    {
        var list = new AssemblySliderList();
        list.Items = new List<string> { "CPU", "System", "Power" };
        var sliders = UI.Field<List<AssemblySlider>>(list, "SliderList");
        Assert.Equal(new[] { "CPU", "System", "Power" }, sliders.Select(s => s.Text));
        Assert.Equal(sliders, list.Controls.Cast<AssemblySlider>());
        // The sliders are stacked with no gap, so the third one starts two slider heights down.
        Assert.Equal(2 * sliders[0].Height, sliders[2].Top);

        var changed = new List<int>();
        // The event's ID is the index of the slider that changed.
        list.ValueChangeEvent += (s, e) => changed.Add(e.ID);
        list.SetValue(1, 30);
        Assert.Equal(30, sliders[1].Value);

        var arrows = sliders[2].Controls.OfType<ArrowButton>().ToList();
        int before = sliders[2].Value;
        UI.Call(arrows.Single(a => a.Direction == ArrowButton.ArrowDirection.Right), "OnClick", EventArgs.Empty);
        Assert.Equal(before + 1, sliders[2].Value);
        UI.Call(arrows.Single(a => a.Direction == ArrowButton.ArrowDirection.Left), "OnClick", EventArgs.Empty);
        Assert.Equal(before, sliders[2].Value);
        // SetValue on slider 1 and each arrow click on slider 2 raise one event apiece.
        Assert.Equal(new[] { 1, 2, 2 }, changed);

        list.SetValue(0, 500);
        list.SetValue(0, 500);
        Assert.Equal(100, sliders[0].Value);
        // 500 is clamped to 100, and the repeated call changes nothing, so it raises no second
        // event.
        Assert.Equal(new[] { 1, 2, 2, 0 }, changed);
    }

    [Fact]
    public void AlignPlacesABoxForEachAlignment()
    {
        Size outer = new Size(100, 50), inner = new Size(30, 10);
        // Centre offsets are half the spare space: (100 − 30) / 2 = 35 across and (50 − 10) / 2 =
        // 20 down; right and bottom use all of it, 70 and 40.
        var expected = new Dictionary<ContentAlignment, Point>
        {
            { ContentAlignment.TopLeft, new Point(0, 0) },
            { ContentAlignment.TopCenter, new Point(35, 0) },
            { ContentAlignment.TopRight, new Point(70, 0) },
            { ContentAlignment.MiddleLeft, new Point(0, 20) },
            { ContentAlignment.MiddleCenter, new Point(35, 20) },
            { ContentAlignment.MiddleRight, new Point(70, 20) },
            { ContentAlignment.BottomLeft, new Point(0, 40) },
            { ContentAlignment.BottomCenter, new Point(35, 40) },
            { ContentAlignment.BottomRight, new Point(70, 40) },
        };
        foreach (var pair in expected)
            Assert.Equal(pair.Value, ELibs.Align(outer, inner, pair.Key));
        // A box wider than its outer area gets a negative offset: (20 − 30) / 2 = −5.
        Assert.Equal(new Point(-5, 0), ELibs.Align(new Size(20, 10), inner, ContentAlignment.TopCenter));
    }
}
