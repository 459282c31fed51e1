// DXF - the DXF file writer that pile_plot draws through for Analysis > DXF File
// (BELLATIXGraphicsST.DXFInstance). It maps world coordinates to a fixed page the same way
// DirectXGraphics maps them to its panel, and writes every line as a DXF LINE record and every
// text as a TEXT record in the ENTITIES section. It needs no window, no InitGraphics and no
// device, and names no Windows Forms, System.Drawing or DirectX type in its fields or in the
// bodies that pile_plot reaches, so it also runs where those libraries cannot load.
using System;
using System.Globalization;
using System.IO;
namespace EvnoDor
{
    public class DXF : AllBase
    {
        #region Variables
        /// <summary>
        /// The fixed drawing area that stands in for DirectXGraphics' panel, in drawing units:
        /// 1000 wide by 750 high (4:3, like a screen), origin at the bottom left, y upward.
        /// </summary>
        private const int PAGE_WIDTH = 1000;
        private const int PAGE_HEIGHT = 750;

        /// <summary>
        /// Text height in drawing units. DirectXGraphics writes 300, which is taller than a third
        /// of this page; 10 fits the 1000 x 750 page, where pile_plot's text rows are about 37
        /// units apart.
        /// </summary>
        private const double textsize = 10;

        private readonly String dxffile;
        private StreamWriter writer = null;

        // Mapping state as in DirectXGraphics, but per instance.
        private double xmid, ymid, aspect, xscale, yscale, plmode;
        private double clipxmax, clipymax, clipxmin, clipymin, angle;
        private int horiz, vert, hoff, voff, hrange, vrange, line_type;
        #endregion

        /// <summary>
        /// Only remembers the file name; opnwk creates the file.
        /// </summary>
        public DXF(String file)
        {
            dxffile = file;
        }

        #region Device-only members
        // There is no device: these do nothing and report success. InitGraphics(Form) names Form
        // in its signature only because it overrides AllBase; its body does not touch it.
        public override bool InitGraphics(IntPtr Handle) { return true; }
        public override bool InitGraphics(System.Windows.Forms.Form wnd) { return true; }
        public override bool BeginDraw() { return true; }
        public override bool EndDraw() { return true; }
        public override bool ReleaseGraphics() { return true; }
        #endregion

        #region Workstation and DXF output
        /// <summary>
        /// Creates the file, starts the ENTITIES section and sets up the page as DirectXGraphics
        /// sets up its panel. Returns the usable width and height, 10 units inside the page.
        /// </summary>
        public override int opnwk(ref int h, ref int v)
        {
            if (writer != null) writer.Dispose();
            writer = new StreamWriter(dxffile, false);
            writeDXF("0\nSECTION\n2\nENTITIES\n");

            horiz = PAGE_WIDTH;
            vert = PAGE_HEIGHT;
            aspect = 1.0;
            settype(0);
            plmode = 0;
            hoff = voff = 0;
            clipxmax = horiz;
            clipymax = vert;
            clipxmin = clipymin = 0;
            hrange = horiz;
            vrange = vert;
            angle = 0;
            h = horiz - 10;
            v = vert - 10;
            return 1;
        }

        /// <summary>
        /// Ends the section, writes EOF and closes the file.
        /// </summary>
        public override void clswk()
        {
            writeDXF("0\nENDSEC\n0\nEOF\n");
            if (writer != null)
            {
                writer.Dispose();
                writer = null;
            }
        }

        /// <summary>
        /// Writes the buffer to the open file; nothing when no file is open.
        /// </summary>
        public override void writeDXF(String buf)
        {
            if (writer != null) writer.Write(buf);
        }
        #endregion

        #region World-to-page mapping (as DirectXGraphics)
        public override void _setmode(int mode)
        {
            plmode = mode;
        }

        /// <summary>
        /// Also resets the clip bounds to the whole viewport until the next calc_sc.
        /// </summary>
        public override void show(int xmin, int ymin, int xmax, int ymax)
        {
            hrange = xmax - xmin;
            vrange = ymax - ymin;
            hoff = xmin;
            voff = ymin;
            clipxmin = xmin;
            clipxmax = xmax;
            clipymin = ymin;
            clipymax = ymax;
        }

        /// <summary>
        /// Fits the world window into the viewport with the 0.85 margin, and sets the clip bounds
        /// from the unshrunk scale, exactly as DirectXGraphics.calc_sc.
        /// </summary>
        public override void calc_sc(double xmin, double ymin, double xmax, double ymax)
        {
            double x2, y2;
            double xwid = xmax - xmin;
            double ywid = ymax - ymin;
            if (Math.Abs(xwid) < 0.0001) xwid = 0;
            if (Math.Abs(ywid) < 0.0001) ywid = 0;

            xscale = yscale = x2 = y2 = 0;
            xwid *= aspect;

            if (plmode == 0)
            {
                if (ywid > 0)
                {
                    if (xwid > ywid * hrange / vrange)
                    {
                        xscale = yscale = hrange / xwid * .85f;
                        x2 = y2 = hrange / xwid;
                    }
                    else
                    {
                        xscale = yscale = vrange / ywid * .85f;
                        x2 = y2 = vrange / ywid;
                    }
                }
                else if (xwid > 0)
                {
                    xscale = yscale = hrange / xwid * .85f;
                    x2 = y2 = hrange / xwid;
                }
            }
            else
            {
                if (xwid > 0)
                {
                    xscale = hrange / xwid * .85f;
                    x2 = hrange / xwid;
                }
                if (ywid > 0)
                {
                    yscale = vrange / ywid * .85f;
                    y2 = vrange / ywid;
                }
            }

            xmid = (xmax + xmin) / 2.0f;
            ymid = (ymax + ymin) / 2.0f;

            clipxmin = ((xmin - xmid) * x2) * aspect + hrange / 2f + hoff;
            clipymin = (ymin - ymid) * y2 + vrange / 2f + voff;
            clipxmax = ((xmax - xmid) * x2) * aspect + hrange / 2f + hoff;
            clipymax = (ymax - ymid) * y2 + vrange / 2f + voff;
            clipxmin = Math.Max(clipxmin, 0);
            clipxmax = Math.Max(clipxmax, clipxmin + 2);
            clipxmax = Math.Min(clipxmax, horiz);
            clipymin = Math.Max(clipymin, 0);
            clipymax = Math.Max(clipymax, clipymin + 2);
            clipymax = Math.Min(clipymax, vert);
        }

        private double mapx(double x) { return (x - xmid) * xscale * aspect + hrange / 2f + hoff; }
        private double mapy(double y) { return (y - ymid) * yscale + vrange / 2f + voff; }

        /// <summary>
        /// Clips a segment in place to the rectangle, as DirectXGraphics.clip. Returns false when
        /// nothing drawable remains.
        /// </summary>
        public override bool clip(ref double x1, ref double y1, ref double x2, ref double y2, double xmin, double ymin, double xmax, double ymax)
        {
            if (x1 == x2 && y1 == y2) return false;

            double slope, diff = .1f;
            if (x2 < xmin - diff && x1 < xmin - diff) return false;
            if (x2 > xmax + diff && x1 > xmax + diff) return false;
            if (y2 < ymin - diff && y1 < ymin - diff) return false;
            if (y2 > ymax + diff && y1 > ymax + diff) return false;

            if (Math.Abs(x2 - x1) > .00000001)
            {
                slope = (y2 - y1) / (x2 - x1);
                if (x1 < xmin) { y1 += (xmin - x1) * slope; x1 = xmin; }
                if (x1 > xmax) { y1 -= (x1 - xmax) * slope; x1 = xmax; }
                if (x2 < xmin) { y2 += (xmin - x2) * slope; x2 = xmin; }
                if (x2 > xmax) { y2 -= (x2 - xmax) * slope; x2 = xmax; }
                if (Math.Abs(slope) > .0001)
                {
                    if (y1 < ymin) { x1 += (ymin - y1) / slope; y1 = ymin; }
                    if (y1 > ymax) { x1 -= (y1 - ymax) / slope; y1 = ymax; }
                    if (y2 < ymin) { x2 += (ymin - y2) / slope; y2 = ymin; }
                    if (y2 > ymax) { x2 -= (y2 - ymax) / slope; y2 = ymax; }
                }
            }
            else
            {
                y2 = Math.Min(Math.Max(y2, ymin), ymax);
                y1 = Math.Min(Math.Max(y1, ymin), ymax);
            }
            return !(x1 == x2 && y1 == y2);
        }
        #endregion

        #region Lines
        /// <summary>
        /// Maps a world segment to the page, trims it to the clip bounds and writes it. Like
        /// DirectXGraphics it skips a segment shorter than 0.0001 in both directions or wholly
        /// outside the clip bounds, and returns false with no open file (its "no device" case).
        /// </summary>
        public override bool pline(double x1, double y1, double x2, double y2)
        {
            if (Math.Abs(x1 - x2) < .0001 && Math.Abs(y1 - y2) < .0001) return true;
            if (writer == null) return false;
            x1 = mapx(x1); y1 = mapy(y1); x2 = mapx(x2); y2 = mapy(y2);
            if (!clip(ref x1, ref y1, ref x2, ref y2, clipxmin, clipymin, clipxmax, clipymax)) return true;
            return _line(x1, y1, x2, y2);
        }

        /// <summary>
        /// Writes one LINE record in page coordinates, y upward as in DXF (no flip against a panel
        /// height). Layer 2 for line types other than 0 and 100, else layer 0, as DirectXGraphics.
        /// </summary>
        public override bool _line(double x1, double y1, double x2, double y2)
        {
            String fmt = (line_type != 0 && line_type != 100)
                ? "0\nLINE\n8\n2\n5\n0\n10\n{0:f}\n20\n{1:f}\n11\n{2:f}\n21\n{3:f}\n"
                : "0\nLINE\n8\n0\n5\n0\n10\n{0:f}\n20\n{1:f}\n11\n{2:f}\n21\n{3:f}\n";
            writeDXF(String.Format(CultureInfo.InvariantCulture, fmt, x1, y1, x2, y2));
            return true;
        }

        /// <summary>
        /// Maps like DirectXGraphics and writes the segment as a plain LINE. A DXF LINE has no
        /// width, so thick (and the colour arguments) are not represented.
        /// </summary>
        public override bool LineWithThickness(double x1, double y1, double x2, double y2, double thick, int alpha, int clr1, int clr2, int clr3, int check)
        {
            if (writer == null) return false;
            return _line(mapx(x1), mapy(y1), mapx(x2), mapy(y2));
        }

        /// <summary>
        /// Draws the arc as chords through LineWithThickness, exactly as DirectXGraphics.arc:
        /// counter-clockwise from begang in steps of sweep x 2pi/1000, so about 160 chords
        /// whatever the sweep; an end angle near zero gives a full circle.
        /// </summary>
        public override void arc(double x1, double y1, double begang, double incang, double rad, int alpha, int clr1, int clr2, int clr3)
        {
            incang = Math.Abs(incang);
            if (Math.Abs(begang) > 2 * Math.PI + 0.0001)
                begang %= 2 * Math.PI;

            double angstep = incang * 2 * Math.PI / 1000;
            incang += begang;
            if (Math.Abs(incang) < .0001)
            {
                incang = 2 * Math.PI;
                angstep = (incang - begang) * 2 * Math.PI / 1000;
            }

            double curang, curx, cury, wrapang;
            double lastx = x1 + rad * Math.Cos(begang);
            double lasty = y1 + rad * Math.Sin(begang);
            while (begang < incang)
            {
                curang = Math.Min(begang + angstep, incang);
                wrapang = Math.Abs(curang) > 2 * Math.PI + 0.0001 ? curang % (2 * Math.PI) : curang;
                curx = x1 + rad * Math.Cos(wrapang);
                cury = y1 + rad * Math.Sin(wrapang);
                LineWithThickness(lastx, lasty, curx, cury, 2, alpha, clr1, clr2, clr3, 1);
                begang = curang;
                lastx = curx;
                lasty = cury;
            }
        }

        /// <summary>
        /// Keeps the line type, which picks the DXF layer of the following lines.
        /// </summary>
        public override void settype(int ltype)
        {
            line_type = ltype;
        }

        /// <summary>
        /// Draws the border of the clip bounds in page coordinates, as DirectXGraphics.frame.
        /// </summary>
        public override void frame()
        {
            _line(clipxmin, clipymin, clipxmax, clipymin);
            _line(clipxmax, clipymin, clipxmax, clipymax);
            _line(clipxmax, clipymax, clipxmin, clipymax);
            _line(clipxmin, clipymax, clipxmin, clipymin);
        }

        /// <summary>
        /// As DirectXGraphics.axes, which always uses 4 divisions on the y axis and draws no y tick
        /// when both y limits are zero.
        /// </summary>
        public override void axes(double x_min, double y_min, double x_max, double y_max)
        {
            String buf;
            alin_txt(4);
            pline(x_min, 0, x_max, 0);
            for (int i = 0; i < 10; i++)
                pline(x_min + i * (x_max - x_min) / 10, -.02f * y_max, x_min + i * (x_max - x_min) / 10, .02f * y_max);

            pline(x_max, y_min, x_max, y_max);
            double ninc = Math.Max(Math.Abs(y_max), Math.Abs(y_min)) / 4;
            for (double i = 0; ninc > 0 && i <= y_max + ninc / 10.0f; i = i + ninc)
            {
                pline(x_max - (.01 * x_max), i, x_max + (.01 * x_max), i);
                if (Math.Abs(i) >= 1 || !Convert.ToBoolean(i))
                    buf = string.Format("{0,-6:f1}", i);
                else
                    buf = string.Format("{0,-6:f4}", i);
                gtext(x_max + (.025 * x_max), i, buf, 0);
            }
            for (double i = -ninc; ninc > 0 && i >= y_min - ninc / 10.0f; i = i - ninc)
            {
                pline(x_max - (.01 * x_max), i, x_max + (.01 * x_max), i);
                if (Math.Abs(i) >= 1)
                    buf = string.Format("{0,-6:f1}", i);
                else
                    buf = string.Format("{0,-6:f4}", i);
                gtext(x_max + (.025 * x_max), i, buf, 0);
            }
        }
        #endregion

        #region Text
        /// <summary>
        /// Mode 0 maps world coordinates and drops text that falls off the page; any other mode
        /// takes page coordinates. Writes one TEXT record, then resets the angle to 0.
        /// </summary>
        public override void gtext(double x1, double y1, String str, int mode)
        {
            if (!Convert.ToBoolean(mode))
            {
                x1 = mapx(x1);
                y1 = mapy(y1);
                if (x1 < 0 || y1 < 0 || x1 > horiz || y1 > vert)
                {
                    return;
                }
            }
            writeDXF(String.Format(CultureInfo.InvariantCulture,
                "0\nTEXT\n8\n1\n10\n{0:f}\n20\n{1:f}\n40\n{2:f}\n1\n{3}\n50\n{4:f}\n",
                x1, y1, textsize, str, angle));
            angle = 0;
        }

        /// <summary>
        /// The TEXT record format has no alignment group, so the alignment is not kept.
        /// </summary>
        public override void alin_txt(int alignment)
        {
        }

        /// <summary>
        /// A DXF drawing here has no colours, so the text colour index is not kept.
        /// </summary>
        public override void set_ctext(int index)
        {
        }
        #endregion
    }
}
