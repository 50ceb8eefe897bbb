/*
 * Holds a sprite's modules, frames, animations and images, and moves them between an XML file, an
 * in-memory copy and a binary export. Loading and saving both switch the process's current
 * directory to the sprite file's folder for the call, so relative paths used by the child
 * collections resolve against that folder; loading restores it in a finally block. Saving writes
 * the Sprite attributes, then images, modules, frames and animations. Loading reads the
 * attributes, then modules, frames, animations and images. Binary export writes only the sections
 * a preset XML names, in the order modules, frames, animations, images.
 */
using System;
using System.IO;
using System.Xml;

using GameWizard.Utils;
using System.Windows.Forms;
using System.Reflection;

namespace GameWizard.SpriteModel {
    public class Sprite : Entity {
        /// <summary>
        /// Set by LoadFromFile or SaveToXml(string); SaveToXml(XmlDocument, ...) writes to its
        /// FullName, so it must be set first.
        /// </summary>
        public FileInfo m_FileInfo = null;
        public Modules m_Modules = new Modules();
        public Frames m_Frames = new Frames();
        public Animations m_Animations = new Animations();
        public SpriteImages m_SpriteImages = new SpriteImages();

        public Sprite() {
            m_sName = "Sprite";
        }

        public bool IsSupportedType() {
            return true;
        }

        /// <summary>
        /// The extension is not consulted; the GameWizzardSprite format is returned for any input.
        /// </summary>
        public eSpriteType GetSaveSupportedType(string extension) {
            return eSpriteType.GameWizzardSprite;
        }

        /// <summary>
        /// Each collection is copied through its own Clone. m_FileInfo is not carried over, so the
        /// copy needs SaveToXml(string) with a path before it can be written.
        /// </summary>
        public Sprite Clone() {
            Sprite ret = new Sprite();
            ret.m_sName = (string)this.m_sName.Clone();
            ret.m_sComment = (string)this.m_sComment.Clone();
            ret.m_nId = this.m_nId;
            ret.m_Modules = m_Modules.Clone();
            ret.m_Frames = m_Frames.Clone();
            ret.m_Animations = m_Animations.Clone();
            ret.m_SpriteImages = m_SpriteImages.Clone();
            return ret;
        }
        /// <summary>
        /// Scans linearly and returns the first module whose id matches, or null when none does;
        /// GetFrameById works the same way over frames.
        /// </summary>
        public Module GetModuleById(int id){
            foreach (Module module in m_Modules.Items){
                if (module.m_nId == id)
                    return module;
            }
            return null;
        }
        public Frame GetFrameById(int id) {
            foreach (Frame frame in m_Frames.Items) {
                if (frame.m_nId == id)
                    return frame;
            }
            return null;
        }
        public override void SaveChildrenToFile(XmlDocument xDoc, XmlNode xNode, eSpriteType type) {
            m_SpriteImages.SaveToXml(xDoc, xNode, type);
            m_Modules.SaveToXml(xDoc, xNode, type);
            m_Frames.SaveToXml(xDoc, xNode, type);
            m_Animations.SaveToXml(xDoc, xNode, type);
        }
        /// <summary>
        /// With a null document, a new one is started with an XML 1.0 declaration and a comment
        /// holding the entry assembly's version. The Sprite element is then appended at document
        /// level, so a document passed in must not already have a root element.
        /// </summary>
        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type) {
            if (xDoc == null) {
                System.Version version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                xDoc = new XmlDocument();
                XmlDeclaration xDeclaration = xDoc.CreateXmlDeclaration("1.0", null, null);
                XmlComment xVersionComment = xDoc.CreateComment("Saved by GameWizard v" + version.ToString());
                xDoc.AppendChild(xDeclaration);
                xDoc.AppendChild(xVersionComment);
            }
            XmlElement xEntity = xDoc.CreateElement("Sprite");
            base.SaveToXml(xDoc, xEntity, type);
            xDoc.AppendChild(xEntity);
            SaveChildrenToFile(xDoc, xEntity, type);

            // The file is written here, at m_FileInfo.FullName, and the Sprite element is
            // returned.
            xDoc.Save(m_FileInfo.FullName);
            return xEntity;
        }
        public void SaveToXml(string fileName) {
            // A new FileInfo is made only when the path differs from the current one; an invalid
            // path shows an error box and leaves the sprite with no file.
            if (m_FileInfo == null || m_FileInfo.FullName != fileName) {
                try {
                    m_FileInfo = new FileInfo(fileName);
                }catch (Exception){
                    m_FileInfo = null;
                    MessageBox.Show("The Document wasn't saved!", "Error", MessageBoxButtons.OK);
                    return;
                }
            }
            m_eSpriteType = GetSaveSupportedType(m_FileInfo.Extension);
            // Switches the working directory to the file's folder around the save, then switches
            // back to the saved one.
            string workingDir = System.IO.Directory.GetCurrentDirectory();
            System.IO.Directory.SetCurrentDirectory(m_FileInfo.Directory.FullName);
            SaveToXml(null, null, m_eSpriteType);
            System.IO.Directory.SetCurrentDirectory(workingDir);
        }

        /// <summary>
        /// Shows a message and returns false when the path is invalid or the file does not exist;
        /// malformed XML throws out of the method after the working directory is restored.
        /// </summary>
        public bool LoadFromFile(string filePath) {
            try {
                m_FileInfo = new FileInfo(filePath);
            } catch (Exception) {
                m_FileInfo = null;
                MessageBox.Show("The Document can't be opened!", "Error", MessageBoxButtons.OK);
                return false;
            }
            if (!m_FileInfo.Exists) {
                MessageBox.Show("The Document can't be found!", "Error", MessageBoxButtons.OK);
                return false;
            }
            string workingDir = System.IO.Directory.GetCurrentDirectory();
            System.IO.Directory.SetCurrentDirectory(m_FileInfo.Directory.FullName);
            try {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(m_FileInfo.FullName);

                XmlNode Sprite = xDoc.SelectSingleNode("./Sprite");
                // The sprite attributes are read with the type already held in m_eSpriteType, and
                // each collection is replaced by a freshly loaded one rather than merged.
                LoadFromXML(this, Sprite, m_eSpriteType);
                XmlNode xModules = xDoc.SelectSingleNode("./Sprite/Modules");
                m_Modules = Modules.LoadFromXML(this, xModules, m_eSpriteType);
                XmlNode xFrames = xDoc.SelectSingleNode("./Sprite/Frames");
                m_Frames = Frames.LoadFromXML(this, xFrames, m_eSpriteType);
                XmlNode xAnimations = xDoc.SelectSingleNode("./Sprite/Animations");
                m_Animations = Animations.LoadFromXML(this, xAnimations, m_eSpriteType);
                XmlNode Images = xDoc.SelectSingleNode("./Sprite/Images");
                m_SpriteImages = SpriteImages.LoadFromXML(this, Images, m_eSpriteType);
            } finally {
                System.IO.Directory.SetCurrentDirectory(workingDir);
            }
            return true;

        }

        /// <summary>
        /// FileMode.Create overwrites any existing file. xDoc must have a root Preset element,
        /// because its node is passed straight to ExportToBinary.
        /// </summary>
        public void SaveToFile(string outputFileName, XmlDocument xDoc) {
            using (BinaryWriter file = new BinaryWriter(new FileStream(outputFileName, FileMode.Create))) {
                ExportToBinary(file, xDoc.SelectSingleNode("./Preset"), this);
            }
        }

        /// <summary>
        /// Each preset child decides whether its section is written and is handed to that
        /// collection to steer its export; this instance is passed on to each one.
        /// </summary>
        public override void ExportToBinary(BinaryWriter bw, XmlNode xNodePreset, Sprite sprite) {
            XmlNode xNode = null;

            xNode = xNodePreset.SelectSingleNode("./Modules");
            if (xNode != null) {
                m_Modules.ExportToBinary(bw, xNode, this);
            }
            xNode = xNodePreset.SelectSingleNode("./Frames");
            if (xNode != null)
                m_Frames.ExportToBinary(bw, xNode, this);
            xNode = xNodePreset.SelectSingleNode("./Animations");
            if (xNode != null)
                m_Animations.ExportToBinary(bw, xNode, this);
            xNode = xNodePreset.SelectSingleNode("./Images");
            if (xNode != null) {
                m_SpriteImages.ExportToBinary(bw, xNode, this);
            }
        }
    }
}
