/*
 * Tests the sprite model without the editor: XML load and save, cloning, relative paths, binary
 * export through a preset, and range checks on exported values. The constructor lays out a temp
 * folder with a sprite XML, a preset XML and a four-byte image file under gfx. Dispose restores
 * the working folder, which several tests change, and then deletes the tree. Tests compare the
 * files that Save and Export write, byte for byte or as text.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using GameWizard.SpriteModel;
using GameWizard.Utils;
using Xunit;

// Tests change the current folder and draw with GDI+: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameWizard.Tests
{
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// Ids differ from list positions: the module link names module id 7 (the second module)
        /// and the frame link names frame id 8, which the expected export writes as index 1 and
        /// index 0.
        /// </summary>
        const string SpriteXml = @"<Sprite name='S' id='0'>
<Images name='Images' id='4'><Image name='I' id='5' imagePath='gfx\a.png'/></Images>
<Modules name='Modules' id='1'><Module name='M0' id='6' x='1' y='2' width='3' height='4' imageId='0'/><Module name='M1' comment='m' id='7' x='5' y='6' width='7' height='8' imageId='0'/></Modules>
<Frames name='Frames' id='2'><Frame name='F' comment='c' id='8'><ModuleLink name='L' comment='k' id='10' x='-1' y='2' moduleId='7' width='-7' height='8' angle='90'/></Frame></Frames>
<Animations name='Animations' id='3'><Animation name='A' id='13'><FrameLink name='FL' comment='z' id='14' x='0' y='0' frameId='8' time='5' width='8' height='24' angle='0'/></Animation></Animations>
</Sprite>";
        const string PresetXml = @"<Preset>
<Modules><X export='Int8'/><Y export='Int8'/><Width export='Int8'/><Height export='Int8'/><ImageId export='UInt8'/><Name export='true'/></Modules>
<Frames><Name export='true'/><Comment export='true'/><X export='Int8'/><Y export='Int8'/><Width export='Int8'/><Height export='Int8'/><ModuleIndex export='UInt8'/><Angle export='Float'/><Color export='UInt32'/><ModuleLinkName export='true'/><ModuleLinkComment export='true'/></Frames>
<Animations><X export='Int8'/><Y export='Int8'/><Width export='Int8'/><Height export='Int8'/><FrameIndex export='UInt8'/><FrameLinkComment export='true'/></Animations>
<Images><Data export='true'/><Name export='true'/></Images>
</Preset>";
        /// <summary>
        /// Only the file's bytes matter: with Images Data exported, the expected images block
        /// carries these same four bytes.
        /// </summary>
        static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47 };

        readonly string m_sRoot = Path.Combine(Path.GetTempPath(), "gwmodel" + Guid.NewGuid().ToString("N"));
        readonly string m_sDir;
        readonly string m_sCwd = Directory.GetCurrentDirectory();

        public ModelTests()
        {
            m_sDir = Path.Combine(m_sRoot, "d");
            Directory.CreateDirectory(Path.Combine(m_sDir, "gfx"));
            File.WriteAllBytes(Path.Combine(m_sDir, "gfx", "a.png"), Png);
            File.WriteAllText(Path.Combine(m_sDir, "s.sprite.xml"), SpriteXml);
            File.WriteAllText(Path.Combine(m_sDir, "p.xml"), PresetXml);
        }

        public void Dispose()
        {
            // The working folder is put back before the delete, so it is not left inside the tree
            // being removed.
            Directory.SetCurrentDirectory(m_sCwd);
            Directory.Delete(m_sRoot, true);
        }

        static byte[] Hex(string s)
        {
            // Parses space-separated hex pairs; for example, "02 00" gives {2, 0}.
            return s.Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray();
        }

        Sprite Load(string path)
        {
            Sprite sprite = new Sprite();
            Assert.True(sprite.LoadFromFile(path));
            return sprite;
        }

        internal static void Save(Sprite sprite, string path)
        {
            // as Sprite.SaveToXml(string), which needs Assembly.GetEntryAssembly() (null in a test host)
            string cwd = Directory.GetCurrentDirectory();
            // Pointing m_FileInfo and the working folder at the target's folder lets the save
            // write image paths relative to it; finally puts the caller's folder back even if the
            // save throws.
            sprite.m_FileInfo = new FileInfo(path);
            Directory.SetCurrentDirectory(sprite.m_FileInfo.DirectoryName);
            try
            {
                sprite.SaveToXml(new XmlDocument(), null, eSpriteType.GameWizzardSprite);
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
        }

        byte[] Export(Sprite sprite)
        {
            // Every export writes the same x.bin, so its bytes are read before the next export
            // overwrites it.
            string outFile = Path.Combine(m_sRoot, "x.bin");
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(PresetXml);
            sprite.SaveToFile(outFile, xDoc);
            return File.ReadAllBytes(outFile);
        }

        [Fact]
        public void CommandLineExportWritesPresetLayout()
        {
            try
            {
                // as a user runs it: paths relative to the current folder, with a folder part
                Directory.SetCurrentDirectory(m_sRoot);
                // Runs the program's entry point with the sprite file, output file and preset, in
                // that order, as paths relative to m_sRoot.
                typeof(Sprite).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "d/s.sprite.xml", "d/out.bin", "d/p.xml" } });
            }
            finally
            {
                Directory.SetCurrentDirectory(m_sCwd);
            }
            byte[] expected = Hex("02 00 01 02 03 04 00 02 00 02 4D 30 05 06 07 08 00 02 00 02 4D 31" // modules
                + " 01 00 01 00 01 46 01 00 01 63 01 00 FF 02 F9 08 01 00 00 B4 42 FF FF FF FF 01 00 01 4C 01 00 01 6B" // frames: ModuleIndex 1 (module id 7)
                + " 01 00 01 00 00 00 08 18 00 01 00 01 7A" // animations: FrameIndex 0 (frame id 8), FrameLinkComment
                + " 01 00 04 00 00 00 89 50 4E 47 01 00 01 49"); // images: file data, name
            Assert.Equal(expected, File.ReadAllBytes(Path.Combine(m_sDir, "out.bin")));
        }

        [Fact]
        public void SaveLoadRoundTripKeepsEverything()
        {
            Sprite original = Load(Path.Combine(m_sDir, "s.sprite.xml"));
            // Saving into sub, a sibling of d, forces the stored image path to climb out with
            // "..".
            string saved = Path.Combine(m_sRoot, "sub", "t.sprite.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(saved));
            Save(original, saved);

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(saved);
            Assert.Equal(Path.Combine("..", "d", "gfx", "a.png"), xDoc.SelectSingleNode("/Sprite/Images/Image/@imagePath").Value);

            Sprite loaded = Load(saved);
            // Loading resolves the relative path against the saved file's folder, which gives the
            // absolute path in d again.
            Assert.Equal(Path.Combine(m_sDir, "gfx", "a.png"), loaded.m_SpriteImages.Items[0].m_sImagePath);
            // Equal exports show that the round trip kept everything the preset writes.
            Assert.Equal(Export(original), Export(loaded));

            string again = Path.Combine(m_sRoot, "sub", "u.sprite.xml");
            Save(loaded, again);
            // A second save of the loaded sprite must give identical text, so a load and save adds
            // no drift.
            Assert.Equal(File.ReadAllText(saved), File.ReadAllText(again));
        }

        [Fact]
        public void CloneIsDeep()
        {
            Sprite sprite = Load(Path.Combine(m_sDir, "s.sprite.xml"));
            Sprite clone = sprite.Clone();
            // A changed region, id and path in the clone must leave the source sprite untouched.
            clone.m_Modules.Items[0].m_Region.X = 50;
            clone.m_Frames.Items[0].Items[0].m_nId = -1;
            clone.m_SpriteImages.Items[0].m_sImagePath = "";
            Assert.Equal(1, sprite.m_Modules.Items[0].m_Region.X);
            Assert.Equal(10, sprite.m_Frames.Items[0].Items[0].m_nId);
            Assert.NotEqual("", sprite.m_SpriteImages.Items[0].m_sImagePath);
        }

        [Fact]
        public void RelativePathUsesThisOsSeparator()
        {
            string a = Path.Combine(m_sRoot, "a");
            Assert.Equal(Path.Combine("gfx", "a.png"), IOUtils.GetRelativePath(m_sDir, Path.Combine(m_sDir, "gfx", "a.png")));
            // From sibling folder a to d, the path first climbs one level.
            Assert.Equal(Path.Combine("..", "d", "b.png"), IOUtils.GetRelativePath(a, Path.Combine(m_sDir, "b.png")));
        }

        [Theory]
        [InlineData(128, eExportUnitsType.Int8)]
        [InlineData(-1, eExportUnitsType.UInt8)]
        [InlineData(40000, eExportUnitsType.Int16)]
        [InlineData(-1, eExportUnitsType.UInt16)]
        public void ExportOfAValueThatDoesNotFitItsUnitFails(int value, eExportUnitsType type)
        {
            // 128 is above Int8's 127, -1 has no unsigned form, and 40000 is above Int16's 32767,
            // so WriteInt must throw for each.
            using (BinaryWriter file = new BinaryWriter(new MemoryStream()))
            {
                Assert.ThrowsAny<Exception>(() => IOUtils.WriteInt(value, type, file));
            }
        }
    }
}
