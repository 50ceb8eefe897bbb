using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// The editor's own cursors, each built once.
    /// A cursor is written as a black and white .cur in memory and loaded with new Cursor(Stream),
    /// which works both on Windows and under Mono (whose X11 cursors are two-coloured anyway).
    /// </summary>
    public static class XCursors
    {
        const int CURSOR_SIZE = 32;

        static Cursor s_Rotate;
        static Cursor s_Wand;
        static Cursor s_PanHandClosed;

        public static Cursor Rotate
        {
            get
            {
                if (s_Rotate == null)
                {
                    Bitmap bmp = LoadKeyed(GameWizard.Properties.Resources.Rotate);
                    s_Rotate = FromBitmap(bmp, bmp.Width / 2, bmp.Height / 2);
                }
                return s_Rotate;
            }
        }

        public static Cursor Wand
        {
            get
            {
                if (s_Wand == null)
                {
                    Bitmap bmp = LoadKeyed(GameWizard.Properties.Resources.Wand);
                    Point tip = FirstOpaquePixel(bmp);
                    s_Wand = FromBitmap(bmp, tip.X, tip.Y);
                }
                return s_Wand;
            }
        }

        public static Cursor PanHandClosed
        {
            get
            {
                if (s_PanHandClosed == null)
                    s_PanHandClosed = FromBitmap(DrawClosedHand(), 8, 8);
                return s_PanHandClosed;
            }
        }

        static Bitmap LoadKeyed(Bitmap res)
        {
            Bitmap bmp = new Bitmap(res);
            bmp.MakeTransparent(Color.Magenta);
            return bmp;
        }

        /// <summary>
        /// The top-most, then right-most opaque pixel: the tip of a wand drawn from a lower corner.
        /// </summary>
        static Point FirstOpaquePixel(Bitmap bmp)
        {
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = bmp.Width - 1; x >= 0; x--)
                {
                    if (bmp.GetPixel(x, y).A >= 128)
                        return new Point(x, y);
                }
            }
            // A fully transparent bitmap puts the hotspot at the top-left.
            return new Point(0, 0);
        }

        /// <summary>
        /// A closed hand (fist seen from above) of 16x16, white with a black outline.
        /// </summary>
        static Bitmap DrawClosedHand()
        {
            Bitmap bmp = new Bitmap(16, 16);
            // Winding fill makes the overlapping knuckles, palm and thumb one filled shape;
            // alternate fill would leave holes where they overlap.
            using (Graphics g = Graphics.FromImage(bmp))
            using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
            {
                g.Clear(Color.Transparent);
                for (int i = 0; i < 4; i++)
                {
                    path.AddEllipse(3 + i * 3, 3, 3, 4);
                }
                path.AddRectangle(new Rectangle(3, 5, 12, 7));
                path.AddEllipse(0, 6, 5, 4);
                g.FillPath(Brushes.White, path);
                g.DrawPath(Pens.Black, path);
            }
            return bmp;
        }

        /// <summary>
        /// Builds a black and white 32x32 cursor from the opaque pixels of bmp (dark ones black, light ones white).
        /// </summary>
        static Cursor FromBitmap(Bitmap bmp, int hotX, int hotY)
        {
            const int n = CURSOR_SIZE;
            // One bit per pixel: 32 pixels make 4 bytes a row, already the 4-byte multiple a DIB
            // row must be, so no padding is added. A size that is not a multiple of 32 would need
            // padded rows.
            const int stride = n / 8;
            byte[] xor = new byte[stride * n];
            byte[] and = new byte[stride * n];
            for (int y = 0; y < n; y++)
            {
                for (int x = 0; x < n; x++)
                {
                    // The leftmost pixel is the high bit: x = 9 is 0x40 in byte 1.
                    int bit = 0x80 >> (x % 8);
                    // Row y of the bitmap lands in mask row n-1-y, e.g. y = 0 starts at byte 31 *
                    // 4 = 124.
                    int i = (n - 1 - y) * stride + x / 8;   // bottom-up rows
                    // Pixels past the bitmap are transparent; a larger bitmap is cut to its
                    // top-left 32x32.
                    Color c = (x < bmp.Width && y < bmp.Height) ? bmp.GetPixel(x, y) : Color.Transparent;
                    // A set AND bit with a clear XOR bit leaves the screen as it is. The luminance
                    // weights add to 1000, so 128000 is grey 128; pure red (76245) comes out
                    // black.
                    if (c.A < 128)
                        and[i] |= (byte)bit;
                    else if (c.R * 299 + c.G * 587 + c.B * 114 >= 128000)
                        xor[i] |= (byte)bit;
                }
            }

            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // CURSORDIR
            w.Write((short)0);
            w.Write((short)2);
            w.Write((short)1);
            // CURSORDIRENTRY
            w.Write((byte)n);
            w.Write((byte)n);
            w.Write((byte)2);
            w.Write((byte)0);
            w.Write((short)hotX);
            w.Write((short)hotY);
            // Image bytes: 40 header + 8 palette + 128 XOR + 128 AND = 304. They start at 22,
            // after the 6-byte directory and one 16-byte entry.
            w.Write(40 + 8 + xor.Length + and.Length);
            w.Write(6 + 16);
            // BITMAPINFOHEADER, height counts the XOR and the AND masks
            w.Write(40);
            w.Write(n);
            w.Write(n * 2);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(0);
            w.Write(xor.Length + and.Length);
            w.Write(0);
            w.Write(0);
            w.Write(2);
            w.Write(0);
            // palette: black, white
            w.Write(0x00000000);
            w.Write(0x00FFFFFF);
            w.Write(xor);
            w.Write(and);
            w.Flush();
            ms.Position = 0;
            return new Cursor(ms);
        }
    }
}
