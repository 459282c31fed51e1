/*
 * Draws 2D plots through Managed Direct3D behind an abstract driver interface, and formats each
 * drawn line and string as a DXF entity that is passed to writeDXF. AllBase declares the driver
 * operations and holds the public Device, and DirectXGraphics implements them. A caller first runs
 * InitGraphics to create the device and its two-vertex buffer, then opnwk to size the drawing area
 * from the target control, then show and calc_sc to set the pixel viewport and the world window.
 * The resulting scale, centre and clip rectangle live in static fields that the drawing calls
 * read. Drawing goes between BeginDraw and EndDraw: pline, gtext, LineWithThickness and arc map
 * world coordinates to pixels, and the pixel y is flipped by the control's height before Direct3D
 * draws. clswk closes the DXF output and ReleaseGraphics frees the device.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Windows.Forms;
using System.Drawing;
namespace EvnoDor
{

	using System.Runtime.CompilerServices;

	/////////////////////////////////////////////////////////////////////////////
	// AllBase - interface class for all graphics drivers (Direct3D, OpenGL...)

    public abstract class AllBase : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool). The base class releases nothing itself; in DirectXGraphics
        /// the device and vertex buffer are freed by ReleaseGraphics.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Public so callers can reach the device directly. It is null until InitGraphics succeeds
        /// and again after ReleaseGraphics.
        /// </summary>
        public Microsoft.DirectX.Direct3D.Device g_Device = null;

        #region abstract methods that need implementing in derived classes

        /// <summary>
        /// In DirectXGraphics, mode 0 selects one shared scale for both axes, and any other value
        /// lets each axis fill the viewport on its own.
        /// </summary>
        public abstract void _setmode(int mode);
       
        /// <summary>
        /// Maps the world window xmin..xmax, ymin..ymax onto the current viewport and recomputes
        /// the clip rectangle in pixels.
        /// </summary>
        public abstract void calc_sc(double xmin, double ymin, double xmax, double ymax);
        
        /// <summary>
        /// Trims a segment, in place, to the given rectangle and returns false when nothing of it
        /// remains.
        /// </summary>
        public abstract bool clip(ref double x1, ref double y1, ref double x2, ref double y2, double xmin, double ymin, double xmax, double ymax);
        
        public abstract void alin_txt(int alignment);
        
        public abstract void set_ctext(int index);

        /// <summary>
        /// The text colour index that pile_plot sets before each group of text.
        /// </summary>
        public int ctext;
       
        public abstract void gtext(double x1, double y1, String str, int mode);

        public abstract void show(int xmin, int ymin, int xmax, int ymax);
        
        public abstract void frame();
        
        public abstract void axes(double x_min, double y_min, double x_max, double y_max);

        public abstract void settype(int ltype);
        
        public abstract bool pline(double x1, double y1, double x2, double y2);
        
        public abstract bool _line(double x1, double y1, double x2, double y2);
        
        /// <summary>
        /// Prepares the drawing area and returns its usable width and height through h and v.
        /// </summary>
        public abstract int opnwk(ref int h, ref int v);
        
        public abstract void clswk();
      
        public abstract void writeDXF(String buf);
        #endregion
        #region pure virtual functions needing to be implemented in subclasses

        /// <summary>
        /// Both overloads create the device; the IntPtr form expects the handle of a Panel.
        /// </summary>
        public abstract bool InitGraphics(IntPtr Handle);
        public abstract bool InitGraphics(Form wnd);

        public abstract bool BeginDraw(); //called at beginning of frame to erase previous screen

        public abstract bool EndDraw(); //called at end of frame

        public abstract bool ReleaseGraphics(); // called on exit to release resources used by
        // graphics device

        public abstract void arc(double x1, double y1, double begang, double incang, double rad, int alpha, int clr1, int clr2, int clr3);

        /// <param name="check">when 1, the thickness is used as given instead of being scaled</param>
        public abstract bool LineWithThickness(double x1, double y1, double x2, double y2, double thick, int alpha, int clr1, int clr2, int clr3, int check);


        #endregion

        #region Disposable
        /// <summary>
        /// Standard dispose pattern: the finalizer is suppressed because the work is done here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only flips the flag, so a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }
        #endregion
    }





	/////////////////////////////////////////////////////////////////////////////
	// DirectXGraphics - Microsoft Direct3D-specific device class

    public class DirectXGraphics : AllBase
    {
        #region text_alignment constants
        /// <summary>
        /// Alignment codes accepted by alin_txt.
        /// </summary>
        private const int CENTER = 0; 
        private const int CENTER_LEFT = 1; 
        private const int BOTTOM_CENTER = 2; 
        private const int BOTTOM_RIGHT = 3; 
        private const int BOTTOM_LEFT = 4; 
        private const int TOP_CENTER = 5; 
        private const int TOP_RIGHT = 6; 
        private const int TOP_LEFT = 7; 
        #endregion

        #region Variables
        /// <summary>
        /// Handle of the window the device presents to.
        /// </summary>
        private System.IntPtr g_Handle = System.IntPtr.Zero;		// window handle
        /// <summary>
        /// Vertex y values are written as Height minus y, so pixel y in this class grows upward
        /// from the bottom edge of this control.
        /// </summary>
        private  System.Windows.Forms.Control  mainPanel; //the panel drawn into; its height flips the y coordinates

        private bool g_OK = false;		// result of the last call

        /// <summary>
        /// Holds exactly two vertices, enough for the single segment that _line draws per call.
        /// </summary>
        private VertexBuffer g_VertexBuffer = null;		// hardware device vertex buffer

        /// <summary>
        /// Set by alin_txt together with hor_in and vert_in.
        /// </summary>
        private DrawTextFormat g_textalign = new DrawTextFormat();
        private Color g_fntcolor;
        private Color g_linecolor;

        /// <summary>
        /// Reused by every _line call to stage the two endpoints before they are copied into the
        /// vertex buffer.
        /// </summary>
        private CustomVertex.TransformedColored[] verts = null;

        /// <summary>
        /// These fields are static, so every DirectXGraphics instance shares one set of scale,
        /// viewport, clip and pen state; configuring one instance changes the mapping of all.
        /// </summary>
        private static double xmid;
        private static double ymid;
        private static double aspect;
        private static double xscale;
        private static double yscale;
        private static double plmode;
        private static double clipxmax;
        private static double clipymax;
        private static double clipxmin;
        private static double clipymin;
        private static double angle;
        private static int horiz;
        private static int vert;
        private static int hoff;
        private static int voff;
        private static int pen;
        private static int color;
        private static int line_type;
        private static int vthold;
        private static int hrange;
        private static int vrange;
        private static int hor_in;
        private static int vert_in;
        private static int hor_out;
        private static int vert_out;
        private static int[] work_in;
        private static int[] work_out;
        private static int[] metrics;
        /// <summary>
        /// Written as the text height (DXF group 40) of every TEXT entity from gtext.
        /// </summary>
        private static double textsize = 300;
        #endregion

        /// <summary>
        /// Kept so BeginDraw can reset the device with the same settings each frame.
        /// </summary>
        public PresentParameters g_PresentParam = null;

        /// <summary>
        /// The work and metrics arrays are static, so each new instance replaces the arrays seen by
        /// all instances.
        /// </summary>
        public DirectXGraphics()
        {
            work_in = new int[19];
            work_out = new int[66];
            metrics = new int[11];
            g_VertexBuffer = null;
        }


        #region Initialize Graphics and Device

        /// <summary>
        /// Tries a hardware device, then a null reference device, then the software reference
        /// device, and keeps the first that succeeds. Returns false after showing a message when
        /// Direct3D throws.
        /// </summary>
        public override bool InitGraphics(IntPtr Handle)
        {
            try
            {
                // A control that is not a Panel makes this cast throw InvalidCastException, which
                // the DirectXException handler below does not catch.
                mainPanel = (System.Windows.Forms.Panel)Control.FromHandle(Handle);
                g_PresentParam = new PresentParameters();
                g_Handle = Handle;

                g_PresentParam.Windowed = true;
                g_PresentParam.BackBufferFormat = Microsoft.DirectX.Direct3D.Format.Unknown;
                // With Discard, the back buffer's contents are undefined after each Present, so
                // every frame is redrawn from a cleared target.
                g_PresentParam.SwapEffect = SwapEffect.Discard;
                g_PresentParam.BackBufferCount = 1;

                // The default adapter is used for all three device attempts.
                int adapter = Manager.Adapters.Default.Adapter;

                #region Hardware Device
                // FpuPreserve stops Direct3D from switching the FPU to single precision, which
                // would otherwise degrade the double arithmetic used for scaling and clipping.
                try
                {
                    g_Device = new Device(
                             adapter,
                                                        DeviceType.Hardware,
                                g_Handle,
                                                             CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
                            g_PresentParam);
                }

                #endregion

                #region Null Reference Device
                catch
                {
                    // A null reference device accepts calls but renders nothing, so when this
                    // branch wins, drawing calls succeed while the window stays blank.
                    try
                    {
                        g_Device = new Device(
                                    adapter,
                                                       DeviceType.NullReference,
                                    g_Handle,
                                                               CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
                                g_PresentParam);
                    }

                    #endregion

                    #region Reference Device
                    catch
                    {
                        // If this last attempt fails, its exception leaves the nested handlers and
                        // reaches the outer DirectXException handler.
                        g_Device = new Device(
                                adapter,
                                  DeviceType.Reference,
                                    g_Handle,
                                    CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
                            g_PresentParam);
                    }
                    #endregion
                }

                // Pre-transformed coloured vertices are taken as pixel positions, so no view or
                // projection matrices are needed.
                g_VertexBuffer = new VertexBuffer(typeof(CustomVertex.TransformedColored), 2, g_Device,
                             0, CustomVertex.TransformedColored.Format, Pool.Default);

                verts = new CustomVertex.TransformedColored[2];
            }
            catch (DirectXException e)
            {
                // The message box is shown with no owner window.
                MessageBox.Show(null, "Error intializing graphics: " +
                                e.Message, "Error");
                // g_OK holds the last result: true means success.
                return g_OK = false;
            }
            return g_OK = true;
        }
        /// <summary>
        /// Unlike the handle overload, this one uses adapter 0 and only a hardware device, so it
        /// fails outright where no hardware device can be made.
        /// </summary>
        public override bool InitGraphics(Form wnd)
        {
            try
            {
                mainPanel = Control.FromHandle(wnd.Handle);
                g_PresentParam = new PresentParameters();
                g_Handle = wnd.Handle;

                g_PresentParam.Windowed = true;
                g_PresentParam.BackBufferFormat = Microsoft.DirectX.Direct3D.Format.Unknown;
                g_PresentParam.SwapEffect = SwapEffect.Discard;
                g_PresentParam.BackBufferCount = 1;


                #region Hardware Device
                g_Device = new Device(

                                0,
                                DeviceType.Hardware,
                                wnd,
                                CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
                                g_PresentParam
                                );
                #endregion


                g_VertexBuffer = new VertexBuffer(typeof(CustomVertex.TransformedColored), 2, g_Device,
                            0, CustomVertex.TransformedColored.Format, Pool.Default);

                verts = new CustomVertex.TransformedColored[2];
            }
            catch (DirectXException e)
            {
                MessageBox.Show(null, "Error intializing graphics: " +
                                e.Message, "Error");
                return g_OK = false;
            }
            return g_OK = true;
        }

        #endregion

        #region Begin and End Draw
        /// <summary>
        /// Must be paired with EndDraw, because BeginScene opens a scene that only EndDraw closes.
        /// Returns false when there is no device.
        /// </summary>
        public override bool BeginDraw()
        {
            try
            {
                // device exists ?
                if (g_Device != null)
                {
                    // restore device if lost
                    g_Device.Reset(new PresentParameters[] { g_PresentParam });

                    // clear the window
                    g_Device.Clear(ClearFlags.Target, Color.White, 1.0f, 0);

                    // disable certain rendering features...
                    g_Device.SetRenderState(RenderStates.AlphaBlendEnable, false);
                    // Lighting off lets the per-vertex colours show unchanged.
                    g_Device.SetRenderState(RenderStates.Lighting, false);
                    g_Device.SetRenderState(RenderStates.Clipping, false);

                    // Drawing calls such as _line and DrawPrimitives are valid only between this
                    // BeginScene and the EndScene in EndDraw.
                    g_Device.BeginScene();
                }
                else
                    return g_OK = false;

            }
            catch (DirectXException)
            {
                return g_OK = false;
            }
            return g_OK = true;
        }

        /// <summary>
        /// Assumes the device exists; without one, the null reference is not a DirectXException and
        /// escapes the handler.
        /// </summary>
        public override bool EndDraw()
        {

            try
            {
                // End the scene
                g_Device.EndScene();

                // Update the screen (swap the rear buffer to the front)
                g_Device.Present();
            }
            catch (DirectXException)
            {
                return g_OK = false;
            }
            return g_OK = true;
        }

        /// <summary>
        /// Disposes the buffer before the device that created it.
        /// </summary>
        public override bool ReleaseGraphics()
        {
            try
            {
                // Frees the vertex buffer and the device; InitGraphics makes new ones.
                if (g_VertexBuffer != null) g_VertexBuffer.Dispose();
                g_VertexBuffer = null;
                if (g_Device != null) g_Device.Dispose();
                g_Device = null;
            }
            catch (DirectXException)
            {
                return g_OK = false;
            }
            return g_OK = true;
        }
        #endregion

        /// <summary>
        /// Stored as a double but compared against 0 in calc_sc.
        /// </summary>
        public override void _setmode(int mode)
        {
            plmode = mode;
        }

        /// <summary>
        /// Reads aspect, hrange, vrange, hoff and voff, so opnwk and, if needed, show must run
        /// first; before opnwk, aspect is 0, and xwid then becomes 0.
        /// </summary>
        public override void calc_sc(double xmin, double ymin, double xmax, double ymax)
        {
            double x2, y2;

            // World widths; a width below 0.0001 is treated as zero, and that axis keeps scale 0,
            // so every point on it maps to the viewport centre.
            double xwid = xmax - xmin;
            double ywid = ymax - ymin;

            if (Math.Abs(xwid) < 0.0001)
            {
                xwid = 0f;
            }
            if (Math.Abs(ywid) < 0.0001)
            {
                ywid = 0;
            }

            // x2 and y2 are the full-fill factors, while xscale and yscale are 85% of them, which
            // leaves a margin around the plot.
            xscale = yscale = x2 = y2 = 0;
            xwid *= aspect;

            // scale window to fill viewport

            if (plmode == 0)
            {
                // With one scale for both axes, the axis that reaches its viewport edge first
                // decides it.
                if (ywid > 0)
                {
                    // Example: hrange 800, vrange 600, world 0..100 by 0..50: 100 > 50*800/600 =
                    // 66.7, so x decides: xscale = yscale = 8*.85 = 6.8, and x2 = y2 = 8.
                    if (xwid > ywid * hrange / vrange)
                    {           // x2 is full scale
                        xscale = yscale = hrange / xwid * .85f;
                        x2 = y2 = hrange / xwid;
                    }
                    else
                    {
                        xscale = yscale = vrange / ywid * .85f;
                        x2 = y2 = vrange / ywid;
                    }
                }
                else
                {
                    // A zero-height window with a nonzero width is scaled from x alone.
                    if (xwid > 0)
                    {
                        xscale = yscale = hrange / xwid * .85f;
                        x2 = y2 = hrange / xwid;
                    }
                }
                // end if dy > 0
            }
            else
            {
                // Independent scales: each axis that has a nonzero width fills its own range.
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
            //end if mode is isotropic

            xmid = (xmax + xmin) / 2.0f;
            ymid = (ymax + ymin) / 2.0f;

            // The clip rectangle maps the world window at full scale, not at 85%. In the 800 by
            // 600 example with xmid 50 and ymid 25, it is 0..800 by 100..500, while plotted data
            // spans 60..740 by 130..470.
            clipxmin = ((xmin - xmid) * x2) * aspect + hrange / 2f + hoff;
            clipymin = (ymin - ymid) * y2 + vrange / 2f + voff;
            clipxmax = ((xmax - xmid) * x2) * aspect + hrange / 2f + hoff;
            clipymax = (ymax - ymid) * y2 + vrange / 2f + voff;
            // Clamped to the screen: at least 0, at least 2 pixels wide or tall where the screen
            // allows, and at most horiz and vert.
            clipxmin = Math.Max(clipxmin, 0);
            clipxmax = Math.Max(clipxmax, clipxmin + 2);
            clipxmax = Math.Min(clipxmax, horiz);
            clipymin = Math.Max(clipymin, 0);
            clipymax = Math.Max(clipymax, clipymin + 2);
            clipymax = Math.Min(clipymax, vert);
        }
        /// <summary>
        /// Works in pixel coordinates. Returns false for a zero-length segment, for one wholly
        /// beyond any side by more than 0.1, and for one that shrinks to a point.
        /// </summary>
        public override bool clip(ref double x1, ref double y1, ref double x2, ref double y2, double xmin, double ymin, double xmax, double ymax)
        {

            if (x1 == x2 && y1 == y2)
            {
                return g_OK = false;
            }

            double slope, full, diff;

            // Tolerance for the wholly-outside tests, so segments lying along an edge are kept.
            diff = full = .1f;

            if (x2 < xmin - diff && x1 < xmin - diff)
            {
                return g_OK = false;
            }
            if (x2 > xmax + diff && x1 > xmax + diff)
            {
                return g_OK = false;
            }
            if (y2 < ymin - full && y1 < ymin - full)
            {
                return g_OK = false;
            }
            if (y2 > ymax + full && y1 > ymax + full)
            {
                return g_OK = false;
            }
            
            // Non-vertical segments are cut at the x limits first, then at the y limits using the
            // same slope.
            if (Math.Abs(x2 - x1) > .00000001)
            {
                // Example: (-10,0) to (10,20) against 0..100: slope 1, x1 < 0 moves y1 up by 10,
                // giving (0,10) to (10,20).
                slope = (y2 - y1) / (x2 - x1);
                if (x1 < xmin)
                {
                    y1 += (xmin - x1) * slope;
                    x1 = xmin;
                }
                if (x1 > xmax)
                {
                    y1 -= (x1 - xmax) * slope;
                    x1 = xmax;
                }
                if (x2 < xmin)
                {
                    y2 += (xmin - x2) * slope;
                    x2 = xmin;
                }
                if (x2 > xmax)
                {
                    y2 -= (x2 - xmax) * slope;
                    x2 = xmax;
                }
                // Near-horizontal segments skip the y cuts, which avoids dividing by a tiny slope.
                if (Math.Abs(slope) > .0001)
                {
                    if (y1 < ymin)
                    {
                        x1 += (ymin - y1) / slope;
                        y1 = ymin;
                    }
                    if (y1 > ymax)
                    {
                        x1 -= (y1 - ymax) / slope;
                        y1 = ymax;
                    }
                    if (y2 < ymin)
                    {
                        x2 += (ymin - y2) / slope;
                        y2 = ymin;
                    }
                    if (y2 > ymax)
                    {
                        x2 -= (y2 - ymax) / slope;
                        y2 = ymax;
                    }
                }
            }
            else
            {
                // Vertical segments only need their y values clamped.
                y2 = Math.Max(y2, ymin);
                y1 = Math.Max(y1, ymin);
                y2 = Math.Min(y2, ymax);
                y1 = Math.Min(y1, ymax);
            }
            if (x1 == x2 && y1 == y2)
            {
                return g_OK = false;
            }
            return g_OK = true;
        }
        /// <summary>
        /// hor_in takes 0, 1 or 2 for left, centre or right, and vert_in takes 0, 1 or 2 for
        /// bottom, centre or top. An unknown code leaves g_textalign as it was but zeroes both.
        /// </summary>
        public override void alin_txt(int alignment)
        {
            vert_out = hor_out = vert_in = hor_in = 0;
            switch (alignment)
            {
                case CENTER:
                    g_textalign = DrawTextFormat.Center;
                    hor_in = 1;
                    vert_in = 1;
                    break;
                case CENTER_LEFT:
                    g_textalign = DrawTextFormat.Center;
                    hor_in = 0;
                    vert_in = 1;
                    break;
                case BOTTOM_CENTER:
                    g_textalign = DrawTextFormat.Bottom | DrawTextFormat.Center;
                    hor_in = 1;
                    vert_in = 0;
                    break;
                case BOTTOM_RIGHT:
                    g_textalign = DrawTextFormat.Bottom | DrawTextFormat.Right;
                    hor_in = 2;
                    vert_in = 0;
                    break;

                case BOTTOM_LEFT:

                    g_textalign = DrawTextFormat.Bottom | DrawTextFormat.Left;
                    hor_in = 0;
                    vert_in = 0;
                    break;
                case TOP_CENTER:
                    g_textalign = DrawTextFormat.Center;
                    hor_in = 1;
                    vert_in = 2;
                    break;
                case TOP_RIGHT:
                    g_textalign = DrawTextFormat.Top | DrawTextFormat.Right;
                    hor_in = 2;
                    vert_in = 2;
                    break;
                case TOP_LEFT:
                    g_textalign = DrawTextFormat.Top | DrawTextFormat.Left;
                    hor_in = 0;
                    vert_in = 2;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Returns at once when index is already the pen or when colour is off; opnwk sets colour
        /// on.
        /// </summary>
        public override void set_ctext(int index)
        {
            int type;
            int ncolors = 7;
            if (pen == index || !Convert.ToBoolean(color))
            {
                return;
            }
            type = line_type;
            // Indexes above 7 wrap: 9 becomes 2, and 14 becomes 0, which the next lines turn into
            // 1.
            if (index > ncolors) index %= ncolors;
            if (index >= 1) g_linecolor = Color.SlateBlue;
            if (!Convert.ToBoolean(index)) index = 1;
            pen = index;
            // Reapplies the saved line type, so the final line colour is the one settype derives
            // from line_type.
            settype(type);
        }
        /// <summary>
        /// Mode 0 takes world coordinates and drops text whose anchor falls outside 0..horiz by
        /// 0..vert; any other mode takes pixel coordinates unchecked.
        /// </summary>
        public override void gtext(double x1, double y1, String str, int mode)
        {
            if (!Convert.ToBoolean(mode))
            {
                x1 = (x1 - xmid) * xscale * aspect + hrange / 2f + hoff;
                y1 = (y1 - ymid) * yscale + vrange / 2f + voff;
                if (x1 < 0 || y1 < 0 || x1 > horiz || y1 > vert)
                {
                    return;
                }
            }
            // A sprite and an Arial font of height 15 are created for every call and disposed
            // before it returns.
            Sprite g_Sprite = new Microsoft.DirectX.Direct3D.Sprite(g_Device);

            Microsoft.DirectX.Vector2 scale = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            Microsoft.DirectX.Vector2 trans = new Microsoft.DirectX.Vector2(Convert.ToSingle(x1), Convert.ToSingle(y1));

            Microsoft.DirectX.Vector2 rotcenter = new Microsoft.DirectX.Vector2();
            Microsoft.DirectX.Vector2 scalecenter = new Microsoft.DirectX.Vector2();

            Microsoft.DirectX.Matrix mat = Microsoft.DirectX.Matrix.Transformation2D(scalecenter, 0.0f, scale, rotcenter, 0.0f, trans);

            g_Sprite.Transform = mat;

            Microsoft.DirectX.Direct3D.FontDescription fnt1 = new Microsoft.DirectX.Direct3D.FontDescription();

            fnt1.CharSet = Microsoft.DirectX.Direct3D.CharacterSet.Ansi;
            fnt1.FaceName = "Arial";
            fnt1.Height = 15;
            fnt1.IsItalic = false;
            fnt1.MipLevels = 0;
            fnt1.OutputPrecision = Microsoft.DirectX.Direct3D.Precision.Default;
            fnt1.PitchAndFamily = Microsoft.DirectX.Direct3D.PitchAndFamily.DefaultPitch;
            fnt1.Quality = Microsoft.DirectX.Direct3D.FontQuality.Default;
            fnt1.Weight = Microsoft.DirectX.Direct3D.FontWeight.Normal;
            fnt1.Width = 0;

            Microsoft.DirectX.Direct3D.Font textFont = new Microsoft.DirectX.Direct3D.Font(g_Device,
                                                     fnt1);

            if (g_Device != null)
            {
                if (textFont == null)
                {
                    MessageBox.Show("Could not create font");
                    return;
                }
                textFont.OnLostDevice();
                textFont.OnResetDevice();
            }

            // The sprite begins with alpha blending, which changes the device's blend state.
            g_Sprite.Begin(Microsoft.DirectX.Direct3D.SpriteFlags.AlphaBlend);
            g_fntcolor = Color.Black;
            Point pnt=new Point() ;

            // Flips y like _line does; the flipped value is also the one written to the DXF record
            // below.
            y1 = mainPanel.Height - y1;

            pnt.X=Convert.ToInt32(x1);
            pnt.Y=Convert.ToInt32(y1);

            textFont.DrawText(null,str,pnt,g_fntcolor);
            g_Sprite.End();
            g_Sprite.Dispose();
            textFont.Dispose();
            
            // Restores the blend state BeginDraw set, so later lines draw without blending.
            g_Device.SetRenderState(RenderStates.AlphaBlendEnable, false);
            
            // DXF TEXT entity on layer 1: groups 10 and 20 hold the insertion point, 40 the
            // height, 1 the string and 50 the rotation angle.
            writeDXF(String.Format("0\nTEXT\n8\n1\n10\n{0:f}\n20\n{1:f}\n40\n{2:f}\n1\n{3}\n50\n{4:f}\n",
                    x1, y1, textsize, str, angle));
            g_Sprite=null;
            // The angle is reset, so a rotation applies only to the next string.
            angle = 0;

        }
        /// <summary>
        /// Sets the pixel viewport and makes it the clip rectangle; a later calc_sc recomputes the
        /// clip rectangle from the world window.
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
        /// Draws the clip rectangle's outline with _line, so its corners are used as pixels without
        /// scaling or clipping.
        /// </summary>
        public override void frame()
        {
            _line((clipxmin), (clipymin), (clipxmax), (clipymin));
            _line((clipxmax), (clipymin), (clipxmax), (clipymax));
            _line((clipxmax), (clipymax), (clipxmin), (clipymax));
            _line((clipxmin), (clipymax), (clipxmin), (clipymin));
        }
        /// <summary>
        /// Draws an x axis at y = 0 and a y axis at x = x_max, with labelled y ticks, all in world
        /// units.
        /// </summary>
        public override void axes(double x_min, double y_min, double x_max, double y_max)
        {
            String buf = "";
            alin_txt(BOTTOM_LEFT);
            // The ten x ticks sit at each tenth from x_min up to, but not including, x_max, and
            // reach 2% of y_max above and below the axis.
            pline(x_min, 0, x_max, 0);
            for (int i = 0; i < 10; i++)
                pline(x_min + i * (x_max - x_min) / 10, -.02f * y_max, x_min + i * (x_max - x_min) / 10, .02f * y_max);

            pline(x_max, y_min, x_max, y_max);
            double ninc;
            double ht = (y_max - y_min) * yscale / 4.0f < work_out[61] * .85 ? 2f : 4f;
            ht = 4;
            // The y tick step is a quarter of the larger of abs(y_max) and abs(y_min). Example: y
            // from -3 to 8 gives step 2, ticks at 0, 2, 4, 6, 8 and -2.
            double yabs = Math.Max(Math.Abs(y_max), Math.Abs(y_min));
            ninc = yabs / ht;
            // Adding a tenth of a step to the limit keeps the last tick when the accumulated
            // doubles fall just short of it. With both y limits zero the step is zero and no
            // tick is drawn.
            for (double i = 0; ninc > 0 && i <= y_max + ninc / 10.0f; i = i + ninc)
            {
                pline(x_max - (.01 * x_max), i, x_max + (.01 * x_max), i);
                // Zero and values of magnitude 1 or more get one decimal, smaller values get four,
                // left-aligned in six characters.
                if (Math.Abs(i) >= 1 || !Convert.ToBoolean(i))
                    buf = string.Format("{0,-6:f1}", i);
                else
                    buf = string.Format("{0,-6:f4}", i);

                // Labels sit 2.5% of x_max to the right of the axis and go through the
                // world-coordinate path of gtext.
                gtext(x_max + (.025 * x_max), i, buf, 0);
            }
            // Starting one step below zero keeps the 0 tick from being drawn twice.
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
        /// <summary>
        /// Line type 0 draws black, any other type slate blue, and 100 overrides that with red.
        /// _line also uses the type to choose the DXF layer.
        /// </summary>
        public override void settype(int ltype)
        {
            line_type = ltype;

            if (Convert.ToBoolean(ltype))
                g_linecolor = Color.SlateBlue;
            else
                g_linecolor = Color.Black;

            if (ltype == 100)
                g_linecolor = Color.Red;

        }
        public override bool pline(double x1, double y1, double x2, double y2)
        {
            // A segment shorter than 0.0001 in both world axes counts as drawn and returns true
            // without output.
            if (Math.Abs(x1 - x2) < .0001 && Math.Abs(y1 - y2) < .0001)
            {
                return g_OK = true;
            }
            // World to pixel: offset from the window centre, scaled, then moved to the viewport
            // centre plus its offset.
            x1 = (x1 - xmid) * xscale * aspect + hrange / 2f + hoff;
            y1 = (y1 - ymid) * yscale + vrange / 2f + voff;
            x2 = (x2 - xmid) * xscale * aspect + hrange / 2f + hoff;
            y2 = (y2 - ymid) * yscale + vrange / 2f + voff;
            // Device clipping is off, so the segment is trimmed to the clip bounds here; one
            // wholly outside them is skipped.
            if (!clip(ref x1, ref y1, ref x2, ref y2, clipxmin, clipymin, clipxmax, clipymax))
            {
                return g_OK = true;
            }
            // Returns false only when there is no device; a clipped-away segment still returns
            // true.
            if (g_Device != null)
            {
                _line(x1, y1, x2, y2);
            }
            else return g_OK = false;

            return g_OK = true;
        }
        /// <summary>
        /// Takes pixel coordinates with y counted from the bottom and draws one line in the current
        /// line colour; it must run inside BeginDraw and EndDraw.
        /// </summary>
        public override bool _line(double x1, double y1, double x2, double y2)
        {

            try
            {
                // Offset 0 and size 0 lock the whole two-vertex buffer.
                GraphicsStream stm = g_VertexBuffer.Lock(0, 0, LockFlags.None);

                verts[0].X = Convert.ToSingle(x1);
                // Transformed vertices use a top-left origin, so y is flipped by the control
                // height.
                verts[0].Y = mainPanel.Height - Convert.ToSingle(y1);
                verts[0].Z = 0.0f;
                verts[0].Color = g_linecolor.ToArgb();
                verts[1].X = Convert.ToSingle(x2);
                verts[1].Y = mainPanel.Height - Convert.ToSingle(y2);
                verts[1].Z = 0.0f;
                verts[1].Color = g_linecolor.ToArgb();

                stm.Write(verts);


                g_VertexBuffer.Unlock();
                g_Device.SetStreamSource(0, g_VertexBuffer, 0);
                g_Device.VertexFormat = CustomVertex.TransformedColored.Format;
                // LineList with one primitive consumes exactly the two vertices just written.
                g_Device.DrawPrimitives(PrimitiveType.LineList, 0, 1);
            }
            catch (DirectXException)
            {
                return g_OK = false;
            }

            // Types 0 and 100 go to DXF layer 0, and all others to layer 2. Coordinates are the
            // pixel values before the y flip.
            if (line_type != 0 && line_type != 100)
            {
                writeDXF(String.Format("0\nLINE\n8\n2\n5\n0\n10\n{0:f}\n20\n{1:f}\n11\n{2:f}\n21\n{3:f}\n",
                x1, y1, x2, y2));
            }
            else
            {
                writeDXF(String.Format("0\nLINE\n8\n0\n5\n0\n10\n{0:f}\n20\n{1:f}\n11\n{2:f}\n21\n{3:f}\n",
                x1, y1, x2, y2));
            }
            return g_OK = true;

        }
        /// <summary>
        /// Ends the DXF section and file.
        /// </summary>
        public override void clswk()
        {
            writeDXF("0\nENDSEC\n0\nEOF\n");
        }
        public override void writeDXF(String buf)
        {
        }
        /// <summary>
        /// Needs InitGraphics first, since it reads the panel size and clears through the device.
        /// Always returns 1.
        /// </summary>
        public override int opnwk(ref int h, ref int v)
        {
            Size size = SystemInformation.PrimaryMonitorSize;
            color = 0;

            horiz = size.Width;
            vert = SystemInformation.PrimaryMonitorSize.Height;
            aspect = 1.0f;
            // The monitor size read above is replaced by the control size less 5 pixels.
            horiz = mainPanel.Width - 5;
            vert = mainPanel.Height - 5;

            // Also resets pen, colour, line type, mode, offsets, clip rectangle and viewport to
            // cover the whole area.
            g_Device.Clear(ClearFlags.Target, Color.White, 1.0f, 0);

            pen = 1;
            color = 1;
            settype(0);

            plmode = 0;
            hoff = voff = 0;
            clipxmax = horiz;
            clipymax = vert;
            clipxmin = clipymin = 0;
            hrange = horiz;
            vrange = vert;
            // The size reported back is a further 10 pixels smaller than horiz and vert.
            h = horiz - 10;
            v = vert - 10;
            return 1;
        }




        /// <summary>
        /// Draws counter-clockwise from begang over a sweep of abs(incang) radians around (x1, y1)
        /// in world units, as 2-pixel segments in the given ARGB colour.
        /// </summary>
        public override void arc(double x1, double y1, double begang, double incang, double rad, int alpha, int clr1,int clr2, int clr3 )
        {
            // A negative sweep is made positive, so the arc never runs clockwise.
            incang =Math.Abs(incang);
            if (Math.Abs(begang) > 2*Math.PI + 0.0001)
                begang %= 2*Math.PI;

            // The step is sweep*2π/1000, which gives about 159 segments for any sweep. Example: a
            // half turn gives a step of about 0.0197 rad.
            double angstep = incang * 2 * Math.PI/1000;
            // From here on, incang holds the end angle rather than the sweep. An end angle near
            // zero becomes a full circle, and the step then follows that circle, so a zero sweep
            // still advances.
            incang += begang;
            if (Math.Abs(incang) < .0001)
            {
                incang = 2 * Math.PI;
                angstep = (incang - begang) * 2 * Math.PI / 1000;
            }

            double curang, lastx, lasty, curx, cury, wrapang;
            lastx = x1 + rad * Math.Cos(begang);
            lasty = y1 + rad * Math.Sin(begang);
            // With a zero sweep and a nonzero start, the end angle equals begang and nothing is
            // drawn.
            while (begang < incang)
            {
                curang = begang + angstep;
                // The last step is clamped so the arc stops exactly at the end angle.
                curang = Math.Min(curang, incang);

                // Angles past one turn are reduced before the trigonometry; the points are the
                // same either way.
                if (Math.Abs(curang) > 2 * Math.PI + 0.0001)
                    wrapang = curang % (2 * Math.PI);
                else
                    wrapang = curang;
                curx = x1 + rad * Math.Cos(wrapang);
                cury = y1 + rad * Math.Sin(wrapang);
                // check 1 keeps the width at 2 pixels whatever the scale.
                LineWithThickness(lastx, lasty, curx, cury, 2,alpha,clr1,clr2,clr3, 1);
                begang = curang;
                lastx = curx;
                lasty = cury;
            }
        }

        /// <summary>
        /// Maps world endpoints to pixels like pline, but does no clipping, and draws with a
        /// Direct3D Line created and disposed per call. Colour parts outside 0..255 make
        /// Color.FromArgb throw ArgumentException.
        /// </summary>
        public override bool LineWithThickness(double x1, double y1, double x2, double y2, double thick, int alpha, int clr1,int clr2, int clr3, int check )
        {
            if (check == 0)
            {
                // With check 0, the thickness is a world length and is scaled like one.
                thick = thick * yscale;
            }
            // Uses the same centre, scale and offset mapping as pline.
            x1 = (x1 - xmid) * xscale * aspect + hrange / 2f + hoff;
            y1 = (y1 - ymid) * yscale + vrange / 2f + voff;
            x2 = (x2 - xmid) * xscale * aspect + hrange / 2f + hoff;
            y2 = (y2 - ymid) * yscale + vrange / 2f + voff;
            if (g_Device != null)
            {
                Microsoft.DirectX.Direct3D.Line Line1 = new Microsoft.DirectX.Direct3D.Line(g_Device);
                Microsoft.DirectX.Vector2[] vcts = new Microsoft.DirectX.Vector2[2];
                vcts[0].X = Convert.ToSingle(x1);
                vcts[0].Y = mainPanel.Height - Convert.ToSingle(y1);
                vcts[1].X = Convert.ToSingle(x2);
                vcts[1].Y = mainPanel.Height - Convert.ToSingle(y2);

                Line1.Width = Convert.ToSingle(thick);
                Line1.Begin();

                // Alpha, red, green and blue are packed into one ARGB value for the line.
                Line1.Draw(vcts, Color.FromArgb(alpha,clr1,clr2,clr3).ToArgb()); 
                
                Line1.End();
                Line1.Dispose();
                Line1 = null;
            }
            else return g_OK = false;
            return g_OK = true;
        }

        /// <summary>
        /// Returns back buffer 0. Because the swap effect is Discard, its contents are only defined
        /// between BeginDraw and the Present in EndDraw.
        /// </summary>
        public Microsoft.DirectX.Direct3D.Surface getSurface()
        {
            Microsoft.DirectX.Direct3D.Surface img = g_Device.CreateOffscreenPlainSurface(
                                    mainPanel.Width - 5,
                                    mainPanel.Height - 5,
                                    Format.A8R8G8B8,
                                    Pool.Scratch);
            // This replaces the surface created just above, freed first, with the back buffer
            // itself, which is what gets returned.
            img.Dispose();
            img = g_Device.GetBackBuffer(0,0, BackBufferType.Mono);

            return img;
        }

    }




}
