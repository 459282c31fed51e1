// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX, Microsoft.DirectX.Direct3D), which is no
// longer served. It is not a renderer: it holds only the types and members that GraphicsDll.cs and
// BELLATIXUserControl.xaml.cs use, and draws with System.Drawing into a back buffer the size of the
// window the device was made for, so that the pile plot can be seen, printed and saved.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
    /// <summary>
    /// Imitates the parts of Managed DirectX that the plot code calls. Each drawing call paints
    /// with System.Drawing into the device's bitmap, which Present copies to the window and
    /// SurfaceLoader saves.
    /// </summary>
    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message) { }
    }

    public struct Vector2
    {
        public float X;
        public float Y;
        public Vector2(float x, float y) { X = x; Y = y; }
    }

    /// <summary>Only the translation of a 2D transform is kept; the stand-in draws untransformed.</summary>
    public struct Matrix
    {
        public float M41, M42;

        public static Matrix Transformation2D(Vector2 scalingCenter, float scalingRotation, Vector2 scaling,
            Vector2 rotationCenter, float rotation, Vector2 translation)
        {
            return new Matrix { M41 = translation.X, M42 = translation.Y };
        }
    }

    /// <summary>
    /// A memory stream. Locked vertex buffers hand their vertices in through Write(Array);
    /// SurfaceLoader fills it with the bytes of an image.
    /// </summary>
    public class GraphicsStream : MemoryStream
    {
        internal Action<Array> sink;

        public void Write(Array data)
        {
            sink?.Invoke(data);
        }
    }
}

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3, NullReference = 4 }
    [Flags] public enum CreateFlags { FpuPreserve = 0x2, SoftwareVertexProcessing = 0x20 }
    public enum Format { Unknown = 0, A8R8G8B8 = 21 }
    public enum SwapEffect { Discard = 1 }
    public enum Pool { Default = 0, Scratch = 3 }
    public enum Usage { None = 0 }
    [Flags] public enum VertexFormats { Transformed = 0x4, Diffuse = 0x40 }
    public enum LockFlags { None = 0 }
    public enum PrimitiveType { LineList = 2 }
    [Flags] public enum ClearFlags { Target = 1 }
    public enum RenderStates { Clipping = 136, Lighting = 137, AlphaBlendEnable = 27 }
    public enum BackBufferType { Mono = 0 }
    public enum ImageFileFormat { Bmp = 0 }
    [Flags] public enum DrawTextFormat { Top = 0, Left = 0, Center = 1, Right = 2, Bottom = 8 }
    [Flags] public enum SpriteFlags { None = 0, AlphaBlend = 16 }
    public enum CharacterSet { Ansi = 0 }
    public enum Precision { Default = 0 }
    public enum PitchAndFamily { DefaultPitch = 0 }
    public enum FontQuality { Default = 0 }
    public enum FontWeight { Normal = 400 }

    public class PresentParameters
    {
        public bool Windowed;
        public Format BackBufferFormat;
        public SwapEffect SwapEffect;
        public int BackBufferCount;
    }

    public class AdapterInformation
    {
        public int Adapter { get { return 0; } }
    }

    public class AdapterListCollection
    {
        public AdapterInformation Default { get { return new AdapterInformation(); } }
    }

    public static class Manager
    {
        public static readonly AdapterListCollection Adapters = new AdapterListCollection();
    }

    public static class CustomVertex
    {
        public struct TransformedColored
        {
            public float X, Y, Z, Rhw;
            public int Color;
            public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse;
        }
    }

    /// <summary>An image over a bitmap: the device's back buffer or an off-screen one.</summary>
    public class Surface : IDisposable
    {
        internal readonly Bitmap bitmap;
        private readonly bool ownsBitmap;
        internal Surface(Bitmap bitmap, bool ownsBitmap) { this.bitmap = bitmap; this.ownsBitmap = ownsBitmap; }

        /// <summary>Frees an off-screen bitmap; a back buffer stays with its device.</summary>
        public void Dispose()
        {
            if (ownsBitmap) bitmap.Dispose();
        }
    }

    public static class SurfaceLoader
    {
        /// <summary>
        /// The format argument is ignored and the surface is always saved as BMP, where Direct3D
        /// writes the format asked for.
        /// </summary>
        public static GraphicsStream SaveToStream(ImageFileFormat format, Surface surface)
        {
            GraphicsStream stream = new GraphicsStream();
            surface.bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
            stream.Position = 0;
            return stream;
        }
    }

    /// <summary>
    /// The device draws into a bitmap the size of its window; Present copies it onto the window.
    /// Render states, scenes and resets do nothing.
    /// </summary>
    public class Device : IDisposable
    {
        private readonly Control window;
        internal readonly Bitmap backBuffer;
        private VertexBuffer stream;

        public VertexFormats VertexFormat { get; set; }

        public Device(int adapter, DeviceType deviceType, IntPtr renderWindowHandle, CreateFlags behaviorFlags, PresentParameters presentationParameters)
            : this(adapter, deviceType, Control.FromHandle(renderWindowHandle), behaviorFlags, presentationParameters)
        {
        }

        /// <summary>
        /// Adapter, device type, flags and presentation parameters are ignored. A handle that is
        /// not a Windows Forms control gives null from FromHandle and throws here, where Direct3D
        /// accepts any window handle.
        /// </summary>
        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
        {
            if (renderWindow == null)
            {
                throw new DirectXException("No window to render to.");
            }
            window = renderWindow;
            backBuffer = new Bitmap(Math.Max(1, window.ClientSize.Width), Math.Max(1, window.ClientSize.Height));
        }

        internal Graphics Draw()
        {
            return Graphics.FromImage(backBuffer);
        }

        public void Dispose()
        {
            backBuffer.Dispose();
        }

        public void Reset(params PresentParameters[] presentationParameters) { }
        public void SetRenderState(RenderStates state, bool value) { }
        public void BeginScene() { }
        public void EndScene() { }

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
            using (Graphics g = Draw()) g.Clear(color);
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
            stream = streamData;
        }

        /// <summary>Draws each line of the vertex buffer in the colour of its first vertex.</summary>
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
            // The primitive type is ignored and vertices are read in pairs, so this acts only as a
            // line list. The offset given to SetStreamSource is also ignored, unlike Direct3D.
            CustomVertex.TransformedColored[] v = stream.vertices;
            using (Graphics g = Draw())
            {
                for (int i = 0; i < primitiveCount; i++)
                {
                    int k = startVertex + 2 * i;
                    using (Pen pen = new Pen(Color.FromArgb(v[k].Color)))
                        g.DrawLine(pen, v[k].X, v[k].Y, v[k + 1].X, v[k + 1].Y);
                }
            }
        }

        public void Present()
        {
            using (Graphics g = window.CreateGraphics()) g.DrawImage(backBuffer, 0, 0);
        }

        public Surface GetBackBuffer(int swapChain, int backBuffer, BackBufferType type)
        {
            return new Surface(this.backBuffer, false);
        }

        public Surface CreateOffscreenPlainSurface(int width, int height, Format format, Pool pool)
        {
            return new Surface(new Bitmap(Math.Max(1, width), Math.Max(1, height)), true);
        }
    }

    public class VertexBuffer : IDisposable
    {
        internal CustomVertex.TransformedColored[] vertices;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            vertices = new CustomVertex.TransformedColored[numVerts];
        }

        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
        {
            // Offset, size and flags are ignored. Data written to the stream is copied into the
            // vertices at once from their start, so Unlock has nothing to do, whereas Direct3D
            // locks the given range.
            GraphicsStream stm = new GraphicsStream();
            stm.sink = data => Array.Copy(data, vertices, Math.Min(data.Length, vertices.Length));
            return stm;
        }

        public void Unlock() { }
        public void Dispose() { }
    }

    public class Line : IDisposable
    {
        private readonly Device device;
        public float Width = 1.0f;

        public Line(Device device) { this.device = device; }
        public void Begin() { }
        public void End() { }
        public void Dispose() { }

        public void Draw(Microsoft.DirectX.Vector2[] vertexList, int color)
        {
            using (Graphics g = device.Draw())
            using (Pen pen = new Pen(Color.FromArgb(color), Width))
            {
                for (int i = 1; i < vertexList.Length; i++)
                    g.DrawLine(pen, vertexList[i - 1].X, vertexList[i - 1].Y, vertexList[i].X, vertexList[i].Y);
            }
        }
    }

    public class Sprite : IDisposable
    {
        public Microsoft.DirectX.Matrix Transform;

        public Sprite(Device device) { }
        public void Begin(SpriteFlags flags) { }
        public void End() { }
        public void Dispose() { }
    }

    public struct FontDescription
    {
        public CharacterSet CharSet;
        public string FaceName;
        public int Height;
        public bool IsItalic;
        public int MipLevels;
        public Precision OutputPrecision;
        public PitchAndFamily PitchAndFamily;
        public FontQuality Quality;
        public FontWeight Weight;
        public int Width;
    }

    public class Font : IDisposable
    {
        private readonly Device device;
        private readonly FontDescription description;

        public Font(Device device, FontDescription description)
        {
            this.device = device;
            this.description = description;
        }

        public void OnLostDevice() { }
        public void OnResetDevice() { }
        public void Dispose() { }

        /// <summary>Draws the text with its top left corner at the point; returns the text height.</summary>
        public int DrawText(Sprite sprite, string text, Point pos, Color color)
        {
            // The sprite and its Transform are ignored, and weight and italics are dropped. It
            // returns the font height, not the measured text height that Direct3D returns.
            using (Graphics g = device.Draw())
            using (System.Drawing.Font font = new System.Drawing.Font(description.FaceName, description.Height, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(color))
            {
                g.DrawString(text, font, brush, pos);
            }
            return description.Height;
        }
    }
}
