using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GameWizard.FontGenerator;
using GameWizard.SpriteModel;
using GameWizard.SpriteUI;
using GameWizard.SpriteUI.Export;
using Xunit;

namespace GameWizard.Tests
{
    public class DialogTests : IDisposable
    {
        readonly string m_sDir = Path.Combine(Path.GetTempPath(), "gwdialogs" + Guid.NewGuid().ToString("N"));

        public DialogTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        static Bitmap Noise(int w, int h)
        {
            Random r = new Random(1);
            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    bmp.SetPixel(x, y, Color.FromArgb(255, r.Next(256), r.Next(256), r.Next(256)));
            return bmp;
        }

        static Module NewModule(int x, int y, int w, int h)
        {
            Module m = new Module();
            m.m_Region = new Rectangle(x, y, w, h);
            m.m_nImageId = 0;
            return m;
        }

        [Fact] // J19
        public void ExportAsPngWritesTheModuleRegion()
        {
            string png = Path.Combine(m_sDir, "a.png");
            using (Bitmap src = Noise(20, 16))
                src.Save(png, ImageFormat.Png);
            Sprite sprite = new Sprite();
            sprite.m_SpriteImages.AddImage(new SpriteImage(png));
            sprite.m_Modules.Items.Add(NewModule(3, 2, 7, 5));
            ChildSprite cs = new ChildSprite(); // disposed below: its loading timer would tick into later tests
            SpriteUI.SpriteUI ui = new SpriteUI.SpriteUI(cs, null, new Aga.Controls.Tree.TreeViewAdv(), null);
            ui.CreateNodes();
            ui.SetSprite(sprite);

            ExportAsPNG export = new ExportAsPNG();
            export.EntityList = new List<EntityUI> { ui.Modules.Items[0] };
            Assert.Equal(1, export.Export(Path.Combine(m_sDir, "out")));

            using (Bitmap src = new Bitmap(png))
            using (Bitmap bmp = new Bitmap(Path.Combine(m_sDir, "out", "Module_0.png")))
            {
                Assert.Equal(new Size(7, 5), bmp.Size);
                Assert.Equal(src.GetPixel(3 + 6, 2 + 4), bmp.GetPixel(6, 4));
            }
            cs.Dispose();
        }

        [Fact] // J20
        public void OptimizerPackingKeepsPixelsWithoutOverlap()
        {
            Modules modules = new Modules();
            modules.Items.Add(NewModule(0, 0, 10, 6));
            modules.Items.Add(NewModule(40, 30, 8, 12));
            modules.Items.Add(NewModule(20, 50, 15, 4));
            modules.Items.Add(NewModule(55, 5, 5, 5));
            Modules sol;
            using (Bitmap src = Noise(64, 64))
            using (Bitmap packed = ModuleOptimizerUI.Pack(src, modules, 0, 256, 256, 1, out sol))
            {
                Assert.NotNull(packed);
                for (int k = 0; k < modules.Count; k++)
                {
                    Rectangle from = modules.Items[k].m_Region, to = sol.Items[k].m_Region;
                    Assert.Equal(from.Size, to.Size);
                    Assert.True(new Rectangle(Point.Empty, packed.Size).Contains(to));
                    for (int j = 0; j < k; j++)
                        Assert.False(to.IntersectsWith(sol.Items[j].m_Region));
                    for (int y = 0; y < to.Height; y++)
                        for (int x = 0; x < to.Width; x++)
                            Assert.Equal(src.GetPixel(from.X + x, from.Y + y), packed.GetPixel(to.X + x, to.Y + y));
                }
            }
        }

        [Fact] // J22
        public void FontGenerationMakesOneModulePerGlyph()
        {
            Bitmap image;
            Sprite sprite = FontGeneratorUI.Generate(new Font(FontFamily.GenericSansSerif, 12f), "AB C", Path.Combine(m_sDir, "f.png"), out image);
            Assert.Equal(new[] { "A", "B", " ", "C" }, sprite.m_Modules.Items.ConvertAll(m => m.m_sName).ToArray());
            Assert.Equal(1, sprite.m_SpriteImages.Count);
            foreach (Module m in sprite.m_Modules.Items)
                Assert.True(new Rectangle(Point.Empty, image.Size).Contains(m.m_Region) && m.m_Region.Width > 0);
            image.Dispose();
        }
    }
}
