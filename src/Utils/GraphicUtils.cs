/*
 * Static drawing helpers over System.Drawing with shared state. PushColor and PopColor keep a
 * stack of tints whose top, mirrored in g_lastColor, is the product of all pushed colors. Every
 * DrawRegion overload ends in one of two methods that turn that color into a diagonal ColorMatrix
 * and draw the image through it. The line, rectangle and arc helpers take widths in screen pixels
 * and convert them with GetPixelSize, so strokes keep their on-screen thickness under any zoom of
 * the Graphics transform. The stack and the shared matrix are guarded by ThreadingUtils locks
 * taken on those objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace GameWizard.Utils
{
    public static class GraphicUtils
    {
        private static Font fontText = new Font("Arial", 8.0f);

        /// <summary>
        /// One ImageAttributes and one ColorMatrix are reused for every tinted draw; the two core
        /// DrawRegion methods hold the lock on g_colorMatrix while they set and use them.
        /// </summary>
        private static ImageAttributes g_ia = new ImageAttributes();
        private static ColorMatrix g_colorMatrix = new ColorMatrix();

        private static List<int> g_colorStack = new List<int>();
        /// <summary>
        /// -1 has all bits set, which is opaque white; that gives every channel a factor of 1, so
        /// images draw untinted.
        /// </summary>
        private static int g_lastColor = -1;
        public static float[] m_DashPattern = new float[] { 3, 2 };

        // thread safety here
        static private object m_DummyObj = new object();
        static private Pen m_Pen = new Pen(Color.Black);

        public static void Reset() 
        {
            ThreadingUtils.Lock(g_colorStack, "Reset");
            g_colorStack.Clear();
            g_lastColor = -1;
            ThreadingUtils.Unlock(g_colorStack, "Reset");
        }

        /// <summary>
        /// Multiplies channel by channel and divides by 255. Masking an int with a uint constant
        /// widens to long, so each shift yields 0..255 even for negative colors. For example,
        /// 0xFF808080 times 0x80FFFFFF gives alpha 255*128/255 = 128 and red 128*255/255 = 128,
        /// which is 0x80808080.
        /// </summary>
        private static int MultiplyColors (int c1, int c2)
        {
            int ac1 = (int)((c1 & 0xff000000) >> 24);
            int rc1 = (int)((c1 & 0x00ff0000) >> 16);
            int gc1 = (int)((c1 & 0x0000ff00) >> 8);
            int bc1 = (int)((c1 & 0x000000ff) >> 0);

            int ac2 = (int)((c2 & 0xff000000) >> 24);
            int rc2 = (int)((c2 & 0x00ff0000) >> 16);
            int gc2 = (int)((c2 & 0x0000ff00) >> 8);
            int bc2 = (int)((c2 & 0x000000ff) >> 0);

            int r = (rc1 * rc2) / 0xff;
            int g = (gc1 * gc2) / 0xff;
            int b = (bc1 * bc2) / 0xff;
            int a = (ac1 * ac2) / 0xff;
            
            return (a << 24) | (r << 16) | (g << 8) | (b << 0);
        }

        // pushes new color to the color stack
        // result color is the product of all the color layers
        // it uses cumulative multiplication
        static public void PushColor (int c)
        {      
            ThreadingUtils.Lock(g_colorStack, "PushColor"); 
            
            // Storing the product lets PopColor restore the previous tint just by reading the new
            // top.
            if (g_colorStack.Count > 0) 
            {
                int newColor = MultiplyColors (g_colorStack[g_colorStack.Count - 1], c);

                g_colorStack.Add (newColor);
                g_lastColor = newColor;
            }
            else
            {
                g_colorStack.Add (c);
                g_lastColor = c;
            }

            ThreadingUtils.Unlock(g_colorStack, "PushColor"); 
        }

        // pop color from stack
        // stack should be empty when the level is compleatly rendered
        static public void PopColor () 
        {
            ThreadingUtils.Lock(g_colorStack, "PopColor"); 
           
            // Popping an empty stack does nothing; once the stack is empty the tint falls back to
            // -1, opaque white.
            if (g_colorStack.Count > 0)
                g_colorStack.RemoveAt (g_colorStack.Count - 1);

            if (g_colorStack.Count > 0)
                g_lastColor = g_colorStack [g_colorStack.Count - 1];
            else
                g_lastColor = -1;
            
            ThreadingUtils.Unlock(g_colorStack, "PopColor"); 
        }
                
        // Draws whole image or part of it to specified rectable
        static public void DrawRegion (Graphics g, Image image, Rectangle dest)
        {
            Rectangle source = new Rectangle();
            source.X = 0;
            source.Y = 0;

            // The image is locked only while its size is read; the overload called below takes its
            // own locks.
            ThreadingUtils.Lock(image, "DrawRegion");
            source.Width = image.Width;
            source.Height = image.Height;
            ThreadingUtils.Unlock(image, "DrawRegion");

            DrawRegion (g, image, dest, source);
        }

        static public void DrawRegion(Graphics g, Image image, int x_dest, int y_dest)
        {
            Rectangle source = new Rectangle();
            source.X = 0;
            source.Y = 0;
                        
            ThreadingUtils.Lock(image, "DrawRegion");
            source.Width = image.Width;
            source.Height = image.Height;
            ThreadingUtils.Unlock(image, "DrawRegion");

            // The Rectangle source converts to RectangleF here, which reaches the overload that
            // draws at the source's own size.
            DrawRegion (g, image, x_dest, y_dest, source);
        }

        static public void DrawRegion(Graphics g, Image image, int x_dest, int y_dest, int x_src, int y_src, int w_src, int h_src)
        {
            Rectangle source = new Rectangle();
            source.X = x_src;
            source.Y = y_src;
            source.Width = w_src;
            source.Height = h_src;

            Rectangle dest = new Rectangle();
            dest.X = x_dest;
            dest.Y = y_dest;
            // The destination gets the source size, so the region is copied without scaling.
            dest.Width = w_src;
            dest.Height = h_src;
            
            DrawRegion(g, image, dest, source);
        }
        
        static public void DrawRegion(Graphics g, Image image, int x_dest, int y_dest, int w_dest, int h_dest, RectangleF source)
        {
            Rectangle dest = new Rectangle();
            dest.X = x_dest;
            dest.Y = y_dest;
            dest.Width = w_dest;
            dest.Height = h_dest;

            DrawRegion(g, image, dest, source);
        }

        /// <summary>
        /// Only the diagonal is set, each channel byte divided by 255, so 0x80FF0000 keeps red,
        /// drops green and blue, and draws at half opacity. Locks are taken as g_colorMatrix then
        /// image, the same order as the other core overload, and are released in reverse.
        /// </summary>
        static public void DrawRegion(Graphics g, Image image, Rectangle dest, RectangleF source)
        {
            // thread safety here - might be bad idea in the long run...
            ThreadingUtils.Lock(g_colorMatrix, "DrawRegion1");
            ThreadingUtils.Lock(image, "DrawRegion1");

            float a = (float)((g_lastColor & 0xff000000) >> 24);
            float r = (float)((g_lastColor & 0x00ff0000) >> 16);
            float gr = (float)((g_lastColor & 0x0000ff00) >> 8);
            float b = (float)((g_lastColor & 0x000000ff) >> 0);

            g_colorMatrix[0, 0] = r / 255.0f;
            g_colorMatrix[1, 1] = gr / 255.0f;
            g_colorMatrix[2, 2] = b / 255.0f;
            g_colorMatrix[3, 3] = a / 255.0f;
            g_colorMatrix [4, 4] = 1.0f;

            g_ia.SetColorMatrix (g_colorMatrix);

            g.DrawImage(image, dest, source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, g_ia);
            ThreadingUtils.Unlock(image, "DrawRegion1");
            ThreadingUtils.Unlock(g_colorMatrix, "DrawRegion1");
        }

        static public void DrawRegion(Graphics g, Image image, int x_dest, int y_dest, RectangleF source)
        {
            ThreadingUtils.Lock(g_colorMatrix, "DrawRegion2");
            ThreadingUtils.Lock(image, "DrawRegion2");
            float a = (float)((g_lastColor & 0xff000000) >> 24);
            float r = (float)((g_lastColor & 0x00ff0000) >> 16);
            float gr = (float)((g_lastColor & 0x0000ff00) >> 8);
            float b = (float)((g_lastColor & 0x000000ff) >> 0);

            g_colorMatrix[0, 0] = r / 255.0f;
            g_colorMatrix[1, 1] = gr / 255.0f;
            g_colorMatrix[2, 2] = b / 255.0f;
            g_colorMatrix[3, 3] = a / 255.0f;
            g_colorMatrix[4, 4] = 1.0f;

            g_ia.SetColorMatrix(g_colorMatrix);

            Rectangle dest = new Rectangle();
            dest.X = x_dest;
            dest.Y = y_dest;
            // The destination size is the source size truncated to whole pixels, so the region is
            // drawn unscaled apart from that rounding.
            dest.Width = (int)source.Width;
            dest.Height = (int)source.Height;

            g.DrawImage(image, dest, source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, g_ia);

            ThreadingUtils.Unlock(image, "DrawRegion2");
            ThreadingUtils.Unlock(g_colorMatrix, "DrawRegion2");
        }
        
        public static void DrawRectangle (Graphics g, ref Pen pen, float x, float y, float w, float h, float width)
        {
            // The width argument is in screen pixels and becomes units of the current transform.
            pen.Width = width * GetPixelSize(g);
            
            // do not draw the pen so thin it crashes gdi+
            if (pen.Width >= 1e-8f)
            {
                // Negative w or h moves the corner to the smaller coordinate: x = 10 with w = -4
                // draws from 6 with width 4.
                float X = Math.Min(x, x + w);
                float Y = Math.Min(y, y + h);
                float W = Math.Abs(w);
                float H = Math.Abs(h);

                g.DrawRectangle(pen, X, Y, W, H);
            } 
        }

        public static void FillRectangle (Graphics g, SolidBrush brush, float x, float y, float w, float h)
        {
            float X = Math.Min(x, x + w);
            float Y = Math.Min(y, y + h);
            float W = Math.Abs(w);
            float H = Math.Abs(h);

            g.FillRectangle(brush, X, Y, W, H);
        }

        public static void FillRectangle(Graphics g, SolidBrush brush, RectangleF r)
        {
            r = MathUtils.NormalizeRectangle(r);
            g.FillRectangle(brush, r);
        }
                
        // we can not cache pen, as we have to change width according to the zoom level
        public static void DrawLine(Graphics g, Pen pen, float x1, float y1, float x2, float y2, float width)
        {
            pen.Width = width * GetPixelSize(g);

            // do not draw the pen so thin it crashes gdi+
            if (pen.Width >= 1e-8f)
            {
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        public static void DrawLines(Graphics g, Pen pen, PointF[] points, float width)
        {
            pen.Width = width * GetPixelSize(g);

            // This uses the same 1e-8 floor as DrawLine.
            if (pen.Width >= 1e-8f)
            {
                g.DrawLines(pen, points);
            }
        }

        public static void DrawArc(Graphics g, Pen pen, float x, float y, float w, float h, float startangle, float endangle, float width)
        {
            pen.Width = width * GetPixelSize(g);

            if (pen.Width >= 1e-8f)
            {
                g.DrawArc(pen, x, y, w, h, startangle, endangle);
            }
        }

        public static void DrawString (Graphics g, string text, Brush brush, float x, float y, StringFormat format)
        {
            g.DrawString(text, fontText, brush, x, y, format);
        }

        /// <summary>
        /// Divides sqrt(2) by the length of the transform's 2x2 linear part. That gives 1 for the
        /// identity and 1/s for a uniform scale s, so at zoom 4 a 1-pixel width becomes 0.25 units.
        /// Rotation does not change the result.
        /// </summary>
        public static float GetPixelSize(Graphics g)
        {
            float m11 = g.Transform.Elements[0];
            float m12 = g.Transform.Elements[1];
            float m21 = g.Transform.Elements[2];
            float m22 = g.Transform.Elements[3];

            float len = (float)Math.Sqrt(m11 * m11 + m12 * m12 + m21 * m21 + m22 * m22);
            return (float)Math.Sqrt(2) / len;
        }
    }
}
