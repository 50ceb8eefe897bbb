/*
 * Checks how SpriteImageUI redraws one small PNG under each eViewImageAs mode and under a changed
 * truncation depth. The constructor writes a 4x1 image to a per-instance temp file and Dispose
 * deletes it. The single test wraps that file in one SpriteImageUI, switches ViewImageType in turn
 * and reads pixels back after every switch, so each assertion depends on the mode set just before
 * it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GameWizard.SpriteModel;
using GameWizard.SpriteUI;
using Xunit;

namespace GameWizard.Tests
{
    // The View Image modes (J6): truncated modes turn pixels with alpha below depth% into 0x00000000.
    public class ImageViewTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps the files of separate test instances apart.
        /// </summary>
        readonly string m_sFile = Path.Combine(Path.GetTempPath(), "gwview" + Guid.NewGuid().ToString("N") + ".png");

        public ImageViewTests()
        {
            using (Bitmap b = new Bitmap(4, 1, PixelFormat.Format32bppArgb))
            {
                // Alphas 0, 10, 128 and 255 put pixels on both sides of the truncation cut: the
                // default depth removes alpha 10 but keeps 128, and depth 60 (60% of 255 is 153)
                // removes 128 as well.
                b.SetPixel(0, 0, Color.FromArgb(0, 0, 0, 0));
                b.SetPixel(1, 0, Color.FromArgb(10, 255, 255, 255));
                b.SetPixel(2, 0, Color.FromArgb(128, 255, 255, 255));
                b.SetPixel(3, 0, Color.FromArgb(255, 255, 0, 0));
                b.Save(m_sFile, ImageFormat.Png);
            }
        }

        public void Dispose()
        {
            File.Delete(m_sFile);
        }

        static int Pixel(SpriteImageUI img, int x)
        {
            // Returns the pixel as a packed ARGB int; callers shift right by 24 and mask with 0xFF
            // to read its alpha.
            return (img.Image as Bitmap).GetPixel(x, 0).ToArgb();
        }

        [Fact]
        public void ViewModesFollowTypeAndDepth()
        {
            SpriteImageUI img = new SpriteImageUI(new SpriteImage(m_sFile));
            Assert.Equal(PixelFormat.Format32bppArgb, img.Image.PixelFormat);
            Assert.Equal(10, (Pixel(img, 1) >> 24) & 0xFF);

            img.ViewImageType = eViewImageAs.NormalTruncated;
            Assert.Equal(0, Pixel(img, 1));
            Assert.Equal(255, (Pixel(img, 2) >> 24) & 0xFF);
            Assert.Equal(unchecked((int)0xFFFF0000), Pixel(img, 3));

            img.ViewImageType = eViewImageAs.WhiteTruncatedWithAlfa;
            Assert.Equal(0, Pixel(img, 1));
            Assert.Equal(unchecked((int)0x80FFFFFF), Pixel(img, 2));
            Assert.Equal(unchecked((int)0xFFFFFFFF), Pixel(img, 3));

            img.ViewImageType = eViewImageAs.BlackAndWhite;
            Assert.Equal(unchecked((int)0xFF4C4C4C), Pixel(img, 3));

            img.ViewImageType = eViewImageAs.NormalTruncatedWithAlfa;
            img.ImageTransformationDepth = 60;
            Assert.Equal(0, Pixel(img, 2));
            Assert.Equal(0, Pixel(img, 0));

            img.ViewImageType = eViewImageAs.Normal;
            Assert.Equal(128, (Pixel(img, 2) >> 24) & 0xFF);
        }
    }
}
