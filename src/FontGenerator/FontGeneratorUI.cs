/*
 * Builds a bitmap font as a sprite from a chosen font and a list of characters. The dialog keeps
 * the current font in a field and shows it in a label. Generate first lays out every glyph,
 * measured on a throwaway 1×1 bitmap, into rows of at most 512 pixels, with one module per glyph.
 * It then sizes the final image from that layout and draws each glyph at its module's corner. The
 * click handler saves the PNG before the sprite XML, which points to the PNG path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using GameWizard.SpriteModel;

namespace GameWizard.FontGenerator
{
    /// <summary>
    /// Renders the characters of a font into one PNG and saves a sprite whose modules are the glyphs.
    /// </summary>
    public class FontGeneratorUI : Form
    {
        /// <summary>
        /// Row width limit in pixels. A glyph that would cross it starts a new row, unless it is
        /// the first glyph in its row.
        /// </summary>
        private const int MAX_WIDTH = 512;
        private const int PADDING = 1;

        /// <summary>
        /// Starting font until the user picks another. The font dialog is always opened with this
        /// value.
        /// </summary>
        private Font font = new Font(FontFamily.GenericSansSerif, 16f);
        private Label lblFont = new Label();
        private TextBox tbChars = new TextBox();
        private Button btnFont = new Button();
        private Button btnGenerate = new Button();
        private Button btnClose = new Button();
        private FontDialog fdFont = new FontDialog();
        private SaveFileDialog sfdSprite = new SaveFileDialog();

        public FontGeneratorUI()
        {
            Text = "Generate Font";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 150);

            btnFont.Text = "Font...";
            btnFont.SetBounds(8, 8, 75, 23);
            btnFont.Click += new EventHandler(btnFont_Click);
            lblFont.SetBounds(90, 12, 300, 20);
            tbChars.Multiline = true;
            tbChars.SetBounds(8, 40, 384, 70);
            // Fills the text box with the 95 printable ASCII characters, from space (32) to tilde
            // (126).
            char[] chars = new char[126 - 32 + 1];
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(32 + i);
            }
            tbChars.Text = new string(chars);
            btnGenerate.Text = "Generate...";
            btnGenerate.SetBounds(236, 118, 75, 23);
            btnGenerate.Click += new EventHandler(btnGenerate_Click);
            btnClose.Text = "Close";
            btnClose.SetBounds(317, 118, 75, 23);
            btnClose.DialogResult = DialogResult.Cancel;
            CancelButton = btnClose;
            sfdSprite.Filter = "Sprite(*.xml) |*.xml|All Files(*.*)|*.*";
            Controls.AddRange(new Control[] { btnFont, lblFont, tbChars, btnGenerate, btnClose });
            ShowFont();
        }

        private void ShowFont()
        {
            lblFont.Text = font.Name + ", " + font.SizeInPoints + "pt " + font.Style;
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            fdFont.Font = font;
            if (fdFont.ShowDialog(this) == DialogResult.OK)
            {
                font = fdFont.Font;
                ShowFont();
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            // An empty character list returns before the save dialog is shown. A cancelled dialog
            // also writes nothing.
            if (tbChars.Text == "" || sfdSprite.ShowDialog(this) != DialogResult.OK)
                return;
            // The image sits next to the sprite file with a .png extension, so "font.xml" gives
            // "font.png". This full path is also stored in the sprite's image entry.
            string pngPath = Path.ChangeExtension(sfdSprite.FileName, ".png");
            try
            {
                Bitmap image;
                Sprite sprite = Generate(font, tbChars.Text, pngPath, out image);
                // Generate hands ownership of the bitmap to the caller, so it is disposed here
                // once saved.
                using (image)
                    image.Save(pngPath, ImageFormat.Png);
                sprite.SaveToXml(sfdSprite.FileName);
                MessageBox.Show(this, sprite.m_Modules.Count + " glyphs written to " + sfdSprite.FileName + " and " + pngPath, Text, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Draws each distinct character in white on a transparent image, in rows, and makes a module for each.
        /// </summary>
        /// <param name="imagePath">The path the image will be saved to (stored in the sprite).</param>
        /// <param name="image">The rendered glyphs.</param>
        /// <returns>A sprite with one image and one module per glyph, named after its character.</returns>
        public static Sprite Generate(Font font, string chars, string imagePath, out Bitmap image)
        {
            // Control characters are dropped, which includes the CR/LF the multiline box adds on
            // Enter. Repeats are dropped too, so "aab" yields the glyphs 'a' and 'b'.
            List<char> glyphs = new List<char>();
            foreach (char c in chars)
            {
                if (!char.IsControl(c) && !glyphs.Contains(c))
                    glyphs.Add(c);
            }

            // Works on its own copy of the typographic format, disposed at the end. Without
            // MeasureTrailingSpaces, a lone space would measure zero width and get only the
            // 1-pixel minimum.
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            Sprite sprite = new Sprite();
            sprite.m_sName = font.Name;
            // The only image of the sprite, so every module below refers to image id 0.
            sprite.m_SpriteImages.AddImage(new SpriteImage(imagePath));

            // place the glyphs in rows
            int x = 0, y = 0, width = 1, height;
            using (Bitmap measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
            {
                // Every row has the font's line height, rounded up.
                height = (int)Math.Ceiling(font.GetHeight(g));
                foreach (char c in glyphs)
                {
                    int w = Math.Max(1, (int)Math.Ceiling(g.MeasureString(c.ToString(), font, PointF.Empty, format).Width));
                    // Example with height 19: at x = 500, a glyph with w = 20 ends at 520 > 512,
                    // so it moves to x = 0, y = 20. The x > 0 test puts a glyph wider than 512
                    // alone in its row instead of wrapping forever.
                    if (x > 0 && x + w > MAX_WIDTH)
                    {
                        x = 0;
                        y += height + PADDING;
                    }
                    Module module = new Module();
                    module.m_sName = c.ToString();
                    module.m_nImageId = 0;
                    module.m_Region = new Rectangle(x, y, w, height);
                    sprite.m_Modules.Items.Add(module);
                    x += w + PADDING;
                    // width follows the furthest right edge plus padding. It starts at 1 so an
                    // empty glyph list still gives a valid bitmap.
                    width = Math.Max(width, x);
                }
            }

            // The height covers every row up to the last one. A new 32bpp ARGB bitmap starts fully
            // transparent, so only the white glyph pixels are set.
            image = new Bitmap(width, y + height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                foreach (Module module in sprite.m_Modules.Items)
                {
                    // Drawing with the same format used for measuring keeps each glyph inside the
                    // region measured for it.
                    g.DrawString(module.m_sName, font, Brushes.White, module.m_Region.X, module.m_Region.Y, format);
                }
            }
            format.Dispose();
            return sprite;
        }
    }
}
