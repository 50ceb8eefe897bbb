/*
 * Lets the user pick which fields of a sprite's modules, frames, animations and images to export,
 * and in which numeric unit, and turns those choices into an XML preset. CreatePreset reads the
 * checkbox and combo state into a Preset document, and LoadPreset writes such a document back into
 * the same controls, so the two must agree on element names and section names. The Presets menu
 * saves or loads that document through file dialogs or the recent list, and Export passes a newly
 * built preset with the chosen output path to the sprite's entity. The Load handler fills the unit
 * lists that both methods depend on, so it has to have run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GameWizard.SpriteModel;

namespace GameWizard.SpriteUI.Export
{
    public partial class ExportSprite : Form
    {
        /// <summary>
        /// The sprite handed to the constructor; it is read only when exporting, through its
        /// Entity.
        /// </summary>
        private SpriteUI sprite;
        /// <summary>
        /// Recent preset list, bound to the Recent Presets menu item; every successful save or load
        /// of a preset file passes the path to it.
        /// </summary>
        private MRU mru;
        public ExportSprite(SpriteUI spr)
        {
            // Controls must exist before the MRU is built, because it is given tsmiRecentPresets.
            InitializeComponent();
            sprite = spr;
            mru = new MRU("Presets", tsmiRecentPresets);
        }

        /// <summary>
        /// Fills all fifteen unit combo boxes with the names of eExportUnitsType and preselects
        /// Int16 in each of them.
        /// </summary>
        private void ExportSprite_Load(object sender, EventArgs e)
        {
            // Enum names are strings, so combo items are strings. That lets LoadPreset select an
            // item straight from an attribute string, and lets CreatePreset write the selected
            // item back out unchanged.
            string[] eUnits = Enum.GetNames(typeof(eExportUnitsType));
            for (int i = 0; i < eUnits.Length; i++)
            {
                // Float is left out of every unit list. Floating point appears in presets only as
                // the fixed unit of the Angle elements that CreatePreset writes.
                if (eUnits[i] != eExportUnitsType.Float.ToString())
                {
                    cBoxModuleX.Items.Add(eUnits[i]);
                    cBoxModuleY.Items.Add(eUnits[i]);
                    cBoxModuleWidth.Items.Add(eUnits[i]);
                    cBoxModuleHeight.Items.Add(eUnits[i]);
                    cBoxModuleImageId.Items.Add(eUnits[i]);
                    cBoxModuleIndex.Items.Add(eUnits[i]);

                    cBoxModuleLinkX.Items.Add(eUnits[i]);
                    cBoxModuleLinkY.Items.Add(eUnits[i]);
                    cBoxModuleLinkW.Items.Add(eUnits[i]);
                    cBoxModuleLinkH.Items.Add(eUnits[i]);

                    cboxFrameIndex.Items.Add(eUnits[i]);
                    cBoxFrameLinkX.Items.Add(eUnits[i]);
                    cBoxFrameLinkY.Items.Add(eUnits[i]);
                    cBoxFrameLinkW.Items.Add(eUnits[i]);
                    cBoxFrameLinkH.Items.Add(eUnits[i]);

                    // i counts every enum name, but the lists skip Float. So i is the list
                    // position of the Int16 entry only while Float is declared after Int16 in the
                    // enum.
                    if (eUnits[i] == eExportUnitsType.Int16.ToString())
                    {
                        cBoxModuleX.SelectedIndex = i;
                        cBoxModuleY.SelectedIndex = i;
                        cBoxModuleWidth.SelectedIndex = i;
                        cBoxModuleHeight.SelectedIndex = i;
                        cBoxModuleImageId.SelectedIndex = i;

                        cBoxModuleLinkX.SelectedIndex = i;
                        cBoxModuleLinkY.SelectedIndex = i;
                        cBoxModuleLinkW.SelectedIndex = i;
                        cBoxModuleLinkH.SelectedIndex = i;
                        cBoxModuleIndex.SelectedIndex = i;

                        cBoxFrameLinkX.SelectedIndex = i;
                        cBoxFrameLinkY.SelectedIndex = i;
                        cBoxFrameLinkW.SelectedIndex = i;
                        cBoxFrameLinkH.SelectedIndex = i;
                        cboxFrameIndex.SelectedIndex = i;
                    }
                }
            }
        }

        #region Enable Disable Events
        #region Export
        /// <summary>
        /// These four handlers enable a whole section group box only while its Export checkbox is
        /// ticked. LoadPreset sets those checkboxes as well, so loading a preset also greys out the
        /// sections it leaves out.
        /// </summary>
        private void cbExportModules_CheckedChanged(object sender, EventArgs e)
        {
            gbModules.Enabled = cbExportModules.Checked;
        }
        private void cbExportFrames_CheckedChanged(object sender, EventArgs e)
        {
            gbFrames.Enabled = cbExportFrames.Checked;
        }
        private void cbExportAnimations_CheckedChanged(object sender, EventArgs e)
        {
            gbAnimations.Enabled = cbExportAnimations.Checked;
        }
        private void cbExportImages_CheckedChanged(object sender, EventArgs e)
        {
            gbImages.Enabled = cbExportImages.Checked;
        }
        #endregion
        #region Modules
        /// <summary>
        /// Each handler below greys out a unit combo while its field checkbox is clear. The combo's
        /// selection is kept, so re-ticking the box restores the earlier unit.
        /// </summary>
        private void cbModulesX_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleX.Enabled = cbModuleX.Checked;
        }
        private void cbModulesY_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleY.Enabled = cbModulesY.Checked;
        }
        private void cbModulesWidth_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleWidth.Enabled = cbModulesWidth.Checked;
        }
        private void cbModulesHeight_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleHeight.Enabled = cbModulesHeight.Checked;
        }
        private void cbModulesImageId_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleImageId.Enabled = cbModulesImageId.Checked;
        }
        #endregion
        #region Frames
        /// <summary>
        /// The Frames group uses the ModuleLink controls. Their fields go into the Frames section
        /// of the preset.
        /// </summary>
        private void cbModuleLinkX_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleLinkX.Enabled = cbModuleLinkX.Checked;
        }
        private void cbModuleLinkY_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleLinkY.Enabled = cbModuleLinkY.Checked;
        }
        private void cbModuleIndex_CheckedChanged(object sender, EventArgs e)
        {
            cBoxModuleIndex.Enabled = cbModuleIndex.Checked;
        }
        #endregion
        #region Animations
        /// <summary>
        /// The Animations group uses the FrameLink controls. Their fields go into the Animations
        /// section of the preset.
        /// </summary>
        private void cbFrameLinkX_CheckedChanged(object sender, EventArgs e)
        {
            cBoxFrameLinkX.Enabled = cbFrameLinkX.Checked;
        }
        private void cbFrameLinkY_CheckedChanged(object sender, EventArgs e)
        {
            cBoxFrameLinkY.Enabled = cbFrameLinkY.Checked;
        }        
        private void cbFrameIndex_CheckedChanged(object sender, EventArgs e)
        {
            cboxFrameIndex.Enabled = cbFrameIndex.Checked;
        }

        #endregion
        #endregion
        /// <summary>
        /// Builds a preset from the current control state. The result has an XML 1.0 declaration
        /// and one Preset root. Under it come up to four sections, in this order: Modules, Frames,
        /// Animations, Images. A section appears only if its Export box is ticked and at least one
        /// of its fields is ticked. With the designer defaults for Modules, for example, X, Y,
        /// Width, Height and ImageId are ticked. Each of those fields gets an export attribute
        /// holding its unit, such as Int16, and Name and Comment are left out.
        /// </summary>
        private XmlDocument CreatePreset()
        {
            XmlDocument xDoc = new XmlDocument();
            XmlDeclaration decNode = xDoc.CreateXmlDeclaration("1.0", null, null);
            xDoc.AppendChild(decNode);
            // The root is filled first and attached to the document only at the end, after the
            // declaration node.
            XmlElement eRoot = xDoc.CreateElement("Preset");
            #region Modules
            if (cbExportModules.Checked)
            {
                XmlElement eModules = xDoc.CreateElement("Modules");
                if (cbModuleX.Checked)
                {
                    XmlElement eX = xDoc.CreateElement("X");
                    // Convert.ToString turns a null SelectedItem into an empty string, so the
                    // attribute is always present even when no unit is selected.
                    eX.SetAttribute("export", Convert.ToString(cBoxModuleX.SelectedItem));
                    eModules.AppendChild(eX);
                }
                if (cbModulesY.Checked)
                {
                    XmlElement eY = xDoc.CreateElement("Y");
                    eY.SetAttribute("export", Convert.ToString(cBoxModuleY.SelectedItem));
                    eModules.AppendChild(eY);
                }
                if (cbModulesWidth.Checked)
                {
                    XmlElement eWidth = xDoc.CreateElement("Width");
                    eWidth.SetAttribute("export", Convert.ToString(cBoxModuleWidth.SelectedItem));
                    eModules.AppendChild(eWidth);
                }
                if (cbModulesHeight.Checked)
                {
                    XmlElement eHeight = xDoc.CreateElement("Height");
                    eHeight.SetAttribute("export", Convert.ToString(cBoxModuleHeight.SelectedItem));
                    eModules.AppendChild(eHeight);
                }
                if (cbModulesImageId.Checked)
                {
                    XmlElement eImageId = xDoc.CreateElement("ImageId");
                    eImageId.SetAttribute("export", Convert.ToString(cBoxModuleImageId.SelectedItem));
                    eModules.AppendChild(eImageId);
                }
                // Name and Comment have no unit; they are flagged with export="true". On loading,
                // only the presence of these elements is checked.
                if (cbModulesName.Checked)
                {
                    XmlElement eName = xDoc.CreateElement("Name");
                    eName.SetAttribute("export", "true");
                    eModules.AppendChild(eName);
                }
                if (cbModulesComment.Checked)
                {
                    XmlElement eComment = xDoc.CreateElement("Comment");
                    eComment.SetAttribute("export", "true");
                    eModules.AppendChild(eComment);
                }
                // A ticked section with no ticked fields is dropped entirely. LoadPreset will then
                // clear that section's Export box.
                if (eModules.ChildNodes.Count > 0)
                {
                    eRoot.AppendChild(eModules);
                }
            }
            #endregion

            #region Frames
            // The element names X, Y, Width, Height and Comment repeat across sections. They stay
            // separate because LoadPreset looks each one up relative to its own section node.
            if (cbExportFrames.Checked)
            {                
                XmlElement eFrames = xDoc.CreateElement("Frames");
                if (cbFramesName.Checked)
                {
                    XmlElement eName = xDoc.CreateElement("Name");
                    eName.SetAttribute("export", "true");
                    eFrames.AppendChild(eName);
                }
                if (cbFramesComment.Checked)
                {
                    XmlElement eComment = xDoc.CreateElement("Comment");
                    eComment.SetAttribute("export", "true");
                    eFrames.AppendChild(eComment);
                }
                // Written in the order X, Width, Height, Y. LoadPreset finds each element by name,
                // so this order does not matter when reading.
                if (cbModuleLinkX.Checked)
                {
                    XmlElement eX = xDoc.CreateElement("X");
                    eX.SetAttribute("export", Convert.ToString(cBoxModuleLinkX.SelectedItem));
                    eFrames.AppendChild(eX);
                }
                if (cbModuleLinkW.Checked)
                {
                    XmlElement eWidth = xDoc.CreateElement("Width");
                    eWidth.SetAttribute("export", Convert.ToString(cBoxModuleLinkW.SelectedItem));
                    eFrames.AppendChild(eWidth);
                }
                if (cbModuleLinkH.Checked)
                {
                    XmlElement eHeight = xDoc.CreateElement("Height");
                    eHeight.SetAttribute("export", Convert.ToString(cBoxModuleLinkH.SelectedItem));
                    eFrames.AppendChild(eHeight);
                }
                if (cbModuleLinkY.Checked)
                {
                    XmlElement eY = xDoc.CreateElement("Y");
                    eY.SetAttribute("export", Convert.ToString(cBoxModuleLinkY.SelectedItem));
                    eFrames.AppendChild(eY);
                }
                if (cbModuleIndex.Checked)
                {
                    XmlElement eModuleIndex = xDoc.CreateElement("ModuleIndex");
                    eModuleIndex.SetAttribute("export", Convert.ToString(cBoxModuleIndex.SelectedItem));
                    eFrames.AppendChild(eModuleIndex);
                }
                // Angle and Color have no unit combo. Their units are fixed here to the Float and
                // UInt32 names, whatever the combo lists hold.
                if (cbModuleLinkAngle.Checked)
                {
                    XmlElement eAngle = xDoc.CreateElement("Angle");
                    eAngle.SetAttribute("export", eExportUnitsType.Float.ToString());
                    eFrames.AppendChild(eAngle);
                }
                if (cbModuleLinkColor.Checked)
                {
                    XmlElement eColor = xDoc.CreateElement("Color");
                    eColor.SetAttribute("export", eExportUnitsType.UInt32.ToString());
                    eFrames.AppendChild(eColor);
                }
                // Link name and comment use their own element names, so they do not clash with the
                // frame's own Name and Comment elements in this section.
                if (cbModuleLinkName.Checked)
                {
                    XmlElement eName = xDoc.CreateElement("ModuleLinkName");
                    eName.SetAttribute("export", "true");
                    eFrames.AppendChild(eName);
                }
                if (cbModuleLinkComment.Checked)
                {
                    XmlElement eComment = xDoc.CreateElement("ModuleLinkComment");
                    eComment.SetAttribute("export", "true");
                    eFrames.AppendChild(eComment);
                }
                if (eFrames.ChildNodes.Count > 0)
                {
                    eRoot.AppendChild(eFrames);
                }
            }
            #endregion            

            #region Animations
            // Mirrors the Frames section, using the FrameLink controls, with FrameIndex in place
            // of ModuleIndex and FrameLink names for the link name and comment.
            if (cbExportAnimations.Checked)
            {
                XmlElement eAnimations = xDoc.CreateElement("Animations");
                if (cbAnimationsName.Checked)
                {
                    XmlElement eName = xDoc.CreateElement("Name");
                    eName.SetAttribute("export", "true");
                    eAnimations.AppendChild(eName);
                }
                if (cbAnimationsComment.Checked)
                {
                    XmlElement eComment = xDoc.CreateElement("Comment");
                    eComment.SetAttribute("export", "true");
                    eAnimations.AppendChild(eComment);
                }
                if (cbFrameLinkX.Checked)
                {
                    XmlElement eX = xDoc.CreateElement("X");
                    eX.SetAttribute("export", Convert.ToString(cBoxFrameLinkX.SelectedItem));
                    eAnimations.AppendChild(eX);
                }

                if (cbFrameLinkY.Checked)
                {
                    XmlElement eY = xDoc.CreateElement("Y");
                    eY.SetAttribute("export", Convert.ToString(cBoxFrameLinkY.SelectedItem));
                    eAnimations.AppendChild(eY);
                }
                if (cbFrameLinkW.Checked)
                {
                    XmlElement eWidth = xDoc.CreateElement("Width");
                    eWidth.SetAttribute("export", Convert.ToString(cBoxFrameLinkW.SelectedItem));
                    eAnimations.AppendChild(eWidth);
                }
                if (cbFrameLinkH.Checked)
                {
                    XmlElement eHeight = xDoc.CreateElement("Height");
                    eHeight.SetAttribute("export", Convert.ToString(cBoxFrameLinkH.SelectedItem));
                    eAnimations.AppendChild(eHeight);
                }                
                if (cbFrameIndex.Checked)
                {
                    XmlElement eFrameIndex = xDoc.CreateElement("FrameIndex");
                    eFrameIndex.SetAttribute("export", Convert.ToString(cboxFrameIndex.SelectedItem));
                    eAnimations.AppendChild(eFrameIndex);
                }
                if (cbFrameLinkAngle.Checked)
                {
                    XmlElement eAngle = xDoc.CreateElement("Angle");
                    eAngle.SetAttribute("export", eExportUnitsType.Float.ToString());
                    eAnimations.AppendChild(eAngle);
                }
                if (cbFrameLinkColor.Checked)
                {
                    XmlElement eColor = xDoc.CreateElement("Color");
                    eColor.SetAttribute("export", eExportUnitsType.UInt32.ToString());
                    eAnimations.AppendChild(eColor);
                }
                if (cbFrameLinkName.Checked)
                {
                    XmlElement eName = xDoc.CreateElement("FrameLinkName");
                    eName.SetAttribute("export", "true");
                    eAnimations.AppendChild(eName);
                }
                if (cbFrameLinkComment.Checked)
                {
                    XmlElement eComment = xDoc.CreateElement("FrameLinkComment");
                    eComment.SetAttribute("export", "true");
                    eAnimations.AppendChild(eComment);
                }
                if (eAnimations.ChildNodes.Count > 0)
                {
                    eRoot.AppendChild(eAnimations);
                }
            }
            #endregion
            #region Images
            // Image fields are all flags without units. Palettes is written whenever its checkbox
            // is ticked, even though that checkbox's Enabled state is set elsewhere.
            if (cbExportImages.Checked)
            {
                XmlElement eImages = xDoc.CreateElement("Images");
                if (cbImageName.Checked)
                {
                    XmlElement eName = xDoc.CreateElement("Name");
                    eName.SetAttribute("export", "true");
                    eImages.AppendChild(eName);
                }
                if (cbImageComment.Checked)
                {
                    XmlElement eComment = xDoc.CreateElement("Comment");
                    eComment.SetAttribute("export", "true");
                    eImages.AppendChild(eComment);
                }
                if (cbImageData.Checked)
                {
                    XmlElement eData = xDoc.CreateElement("Data");
                    eData.SetAttribute("export", "true");
                    eImages.AppendChild(eData);
                }
                if (cbImagePalettes.Checked)
                {
                    XmlElement ePalettes = xDoc.CreateElement("Palettes");
                    ePalettes.SetAttribute("export", "true");
                    eImages.AppendChild(ePalettes);
                }
                if (eImages.ChildNodes.Count > 0)
                {
                    eRoot.AppendChild(eImages);
                }
            }
            #endregion
            // Attached last; an XmlDocument accepts only one element child, so the root holds all
            // sections.
            xDoc.AppendChild(eRoot);
            return xDoc;
        }
        /// <summary>
        /// Applies a preset document to the controls, the reverse of CreatePreset. It expects a
        /// Preset root element. Each section is found by name. Any unit element in it must carry an
        /// export attribute, and that value is selected in the matching combo.
        /// </summary>
        private void LoadPreset(XmlDocument xDoc)
        {
            XmlNode eRoot = xDoc.SelectSingleNode("./Preset");

            #region Modules
            XmlNode eModule = eRoot.SelectSingleNode("./Modules");
            // Every field box in the section is cleared first. After that only the elements
            // present in the file tick them again, so fields missing from the preset end up off,
            // not left as they were before.
            cbModuleX.Checked = false;
            cbModulesY.Checked = false;
            cbModulesWidth.Checked = false;
            cbModulesHeight.Checked = false;
            cbModulesImageId.Checked = false;
            cbModulesName.Checked = false;
            cbModulesComment.Checked = false;
            if (eModule != null)
            {
                // Setting Checked raises the CheckedChanged handlers, which enable or disable the
                // group and combos to match.
                cbExportModules.Checked = true;
                XmlNode eX = eModule.SelectSingleNode("./X");
                if (eX != null)
                {
                    cbModuleX.Checked = true;
                    // SelectedItem is matched against the string items from the Load handler. So
                    // the attribute must be one of the enum names still in the list.
                    cBoxModuleX.SelectedItem = eX.Attributes["export"].Value;
                }
                XmlNode eY = eModule.SelectSingleNode("./Y");
                if (eY != null)
                {
                    cbModulesY.Checked = true;
                    cBoxModuleY.SelectedItem = eY.Attributes["export"].Value;
                }
                XmlNode eWidth = eModule.SelectSingleNode("./Width");
                if (eWidth != null)
                {
                    cbModulesWidth.Checked = true;
                    cBoxModuleWidth.SelectedItem = eWidth.Attributes["export"].Value;                   
                }
                XmlNode eHeight = eModule.SelectSingleNode("./Height");
                if (eHeight != null)
                {
                    cbModulesHeight.Checked = true;
                    cBoxModuleHeight.SelectedItem = eHeight.Attributes["export"].Value;
                }
                XmlNode eImageId = eModule.SelectSingleNode("./ImageId");
                if (eImageId != null)
                {
                    cbModulesImageId.Checked = true;
                    cBoxModuleImageId.SelectedItem = eImageId.Attributes["export"].Value;
                }
                // Only the element's presence matters for Name and Comment; the "true" attribute
                // value is not read.
                XmlNode eName = eModule.SelectSingleNode("./Name");
                if (eName != null)
                {
                    cbModulesName.Checked = true;                    
                }
                XmlNode eComment = eModule.SelectSingleNode("./Comment");
                if (eComment != null)
                {
                    cbModulesComment.Checked = true;
                }
            }
            else
            {
                // With no Modules element, the section is switched off. Its field boxes stay
                // cleared from above.
                cbExportModules.Checked = false;
            }
            #endregion

            #region Frames
            // The Frames section is read into the ModuleLink controls, matching how CreatePreset
            // wrote it.
            XmlNode eFrames = eRoot.SelectSingleNode("./Frames");
            cbFramesName.Checked = false;
            cbFramesComment.Checked = false;
            cbModuleLinkX.Checked = false;
            cbModuleLinkY.Checked = false;
            cbModuleLinkW.Checked = false;
            cbModuleLinkH.Checked = false;
            cbModuleIndex.Checked = false;

            cbModuleLinkAngle.Checked = false;
            cbModuleLinkColor.Checked = false;
            cbModuleLinkName.Checked = false;
            cbModuleLinkComment.Checked = false;
            if (eFrames != null)
            {
                cbExportFrames.Checked = true;

                XmlNode eName = eFrames.SelectSingleNode("./Name");
                if (eName != null)
                {
                    cbFramesName.Checked = true;
                }
                XmlNode eComment = eFrames.SelectSingleNode("./Comment");
                if (eComment != null)
                {
                    cbFramesComment.Checked = true;
                }
                XmlNode eX = eFrames.SelectSingleNode("./X");
                if (eX != null)
                {
                    cbModuleLinkX.Checked = true;
                    cBoxModuleLinkX.SelectedItem = eX.Attributes["export"].Value;
                }
                XmlNode eY = eFrames.SelectSingleNode("./Y");
                if (eY != null)
                {
                    cbModuleLinkY.Checked = true;
                    cBoxModuleLinkY.SelectedItem = eY.Attributes["export"].Value;
                }
                XmlNode eWidth = eFrames.SelectSingleNode("./Width");
                if (eWidth != null)
                {
                    cbModuleLinkW.Checked = true;
                    cBoxModuleLinkW.SelectedItem = eWidth.Attributes["export"].Value;
                }
                XmlNode eHeight = eFrames.SelectSingleNode("./Height");
                if (eHeight != null)
                {
                    cbModuleLinkH.Checked = true;
                    cBoxModuleLinkH.SelectedItem = eHeight.Attributes["export"].Value;
                }
                XmlNode eModuleIndex = eFrames.SelectSingleNode("./ModuleIndex");
                if (eModuleIndex != null)
                {
                    cbModuleIndex.Checked = true;
                    cBoxModuleIndex.SelectedItem = eModuleIndex.Attributes["export"].Value;
                }
                // Angle and Color only tick their boxes. Their fixed units in the file are
                // ignored, since CreatePreset always writes the same units for them.
                XmlNode eAngle = eFrames.SelectSingleNode("./Angle");
                if (eAngle != null)
                {
                    cbModuleLinkAngle.Checked = true;
                }
                XmlNode eColor = eFrames.SelectSingleNode("./Color");
                if (eColor != null)
                {
                    cbModuleLinkColor.Checked = true;
                }
                XmlNode eModuleLinkName = eFrames.SelectSingleNode("./ModuleLinkName");
                if (eModuleLinkName != null)
                {
                    cbModuleLinkName.Checked = true;
                }
                XmlNode eModuleLinkComment = eFrames.SelectSingleNode("./ModuleLinkComment");
                if (eModuleLinkComment != null)
                {
                    cbModuleLinkComment.Checked = true;
                }
            }
            else
            {
                cbExportFrames.Checked = false;
            }
            #endregion
            #region Animations
            // The Animations section is read into the FrameLink and FrameIndex controls. Eleven
            // field boxes are cleared before reading.
            XmlNode eAnimations = eRoot.SelectSingleNode("./Animations");
            cbAnimationsName.Checked = false;
            cbAnimationsComment.Checked = false;
            cbFrameLinkX.Checked = false;
            cbFrameLinkY.Checked = false;            
            cbFrameLinkW.Checked = false;
            cbFrameLinkH.Checked = false;
            cbFrameLinkName.Checked = false;
            cbFrameLinkComment.Checked = false;
            cbFrameIndex.Checked = false;
            cbFrameLinkAngle.Checked = false;
            cbFrameLinkColor.Checked = false;
            if (eAnimations != null)
            {
                cbExportAnimations.Checked = true;
                XmlNode eName = eAnimations.SelectSingleNode("./Name");
                if (eName != null)
                {
                    cbAnimationsName.Checked = true;                    
                }
                XmlNode eComment = eAnimations.SelectSingleNode("./Comment");
                if (eComment != null)
                {
                    cbAnimationsComment.Checked = true;
                }
                XmlNode eX = eAnimations.SelectSingleNode("./X");
                if (eX != null)
                {
                    cbFrameLinkX.Checked = true;
                    cBoxFrameLinkX.SelectedItem = eX.Attributes["export"].Value;
                }
                XmlNode eY = eAnimations.SelectSingleNode("./Y");
                if (eY != null)
                {
                    cbFrameLinkY.Checked = true;
                    cBoxFrameLinkY.SelectedItem = eY.Attributes["export"].Value;
                }
                XmlNode eWidth = eAnimations.SelectSingleNode("./Width");
                if (eWidth != null)
                {
                    cbFrameLinkW.Checked = true;
                    cBoxFrameLinkW.SelectedItem = eWidth.Attributes["export"].Value;
                }
                XmlNode eHeight = eAnimations.SelectSingleNode("./Height");
                if (eHeight != null)
                {
                    cbFrameLinkH.Checked = true;
                    cBoxFrameLinkH.SelectedItem = eHeight.Attributes["export"].Value;
                }
                XmlNode eFrameIndex = eAnimations.SelectSingleNode("./FrameIndex");
                if (eFrameIndex != null)
                {
                    cbFrameIndex.Checked = true;
                    cboxFrameIndex.SelectedItem = eFrameIndex.Attributes["export"].Value;
                }
                XmlNode eAngle = eAnimations.SelectSingleNode("./Angle");
                if (eAngle != null)
                {
                    cbFrameLinkAngle.Checked = true;
                }
                XmlNode eColor = eAnimations.SelectSingleNode("./Color");
                if (eColor != null)
                {
                    cbFrameLinkColor.Checked = true;
                }
                XmlNode eFrameLinkName = eAnimations.SelectSingleNode("./FrameLinkName");
                if (eFrameLinkName != null)
                {
                    cbFrameLinkName.Checked = true;
                }
                XmlNode eFrameLinkComment = eAnimations.SelectSingleNode("./FrameLinkComment");
                if (eFrameLinkComment != null)
                {
                    cbFrameLinkComment.Checked = true;
                }
            }
            else
            {
                cbExportAnimations.Checked = false;
            }
            #endregion
            #region Images
            // Image flags carry no units. Each box is ticked only when its element is present.
            XmlNode eImages = eRoot.SelectSingleNode("./Images");
            cbImageName.Checked = false;
            cbImageComment.Checked = false;
            cbImageData.Checked = false;
            cbImagePalettes.Checked = false;
            
            if (eImages != null)
            {
                cbExportImages.Checked = true;
                XmlNode eName = eImages.SelectSingleNode("./Name");
                if (eName != null)
                {
                    cbImageName.Checked = true;
                }
                XmlNode eComment = eImages.SelectSingleNode("./Comment");
                if (eComment != null)
                {
                    cbImageComment.Checked = true;
                }
                XmlNode eData = eImages.SelectSingleNode("./Data");
                if (eData != null)
                {
                    cbImageData.Checked = true;
                }
                XmlNode ePalettes = eImages.SelectSingleNode("./Palettes");
                if (ePalettes != null)
                {
                    // Palettes is ticked from the file even though the checkbox may be disabled;
                    // the export box state is set independently.
                    cbImagePalettes.Checked = true;
                    
                }
            }
            else
            {
                cbExportImages.Checked = false;
            }
            #endregion
        }
        
        /// <summary>
        /// Saves the current control state as a preset file. Nothing is written and the recent list
        /// is unchanged if the dialog is cancelled.
        /// </summary>
        private void tsmiSavePreset_Click(object sender, EventArgs e)
        {
            DialogResult dr = sfdSavePreset.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                XmlDocument xDoc = CreatePreset();
                // The preset is built only after the user confirms, so it reflects the controls at
                // the moment of saving.
                xDoc.Save(sfdSavePreset.FileName);
                // The path is recorded only after Save returns; if saving throws, the recent list
                // is not updated.
                mru.AddFile(sfdSavePreset.FileName, true);
            }
        }


        /// <summary>
        /// Reads a preset file chosen by the user and applies it to the controls. Loading and
        /// applying happen before the path is recorded, so only a file that parsed and applied gets
        /// into the recent list.
        /// </summary>
        private void tsmiLoadPreset_Click(object sender, EventArgs e)
        {
            DialogResult dr = ofdLoadPreset.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(ofdLoadPreset.FileName);
                LoadPreset(xDoc);
                mru.AddFile(ofdLoadPreset.FileName, true);
            }
        }

        /// <summary>
        /// Loads a preset from the Recent Presets submenu. The clicked item's Text is used as the
        /// file path.
        /// </summary>
        private void tsmiRecentPresets_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu is closed first, so it is not left open behind the message box or while the
            // controls update.
            presetsToolStripMenuItem.HideDropDown();
            ToolStripMenuItem mi = e.ClickedItem as ToolStripMenuItem;
            // A path in the list whose file no longer exists gets an error box, and the controls
            // are left untouched.
            if (!System.IO.File.Exists(mi.Text))
            {
                MessageBox.Show(this, "The preset can't be found!", "Error", MessageBoxButtons.OK);
                return;
            }
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(mi.Text);
            LoadPreset(xDoc);
            // The path is recorded again after a successful load, the same way as a load through
            // the file dialog.
            mru.AddFile(mi.Text, true);
        }

        /// <summary>
        /// Asks for an output path and exports the sprite's entity there. The preset passed along
        /// is built from the current controls, not from any saved preset file, so unsaved changes
        /// apply.
        /// </summary>
        private void bExport_Click(object sender, EventArgs e)
        {
            DialogResult dr = sfdOutput.ShowDialog(this);
            if (dr == DialogResult.OK)
            {                
                sprite.Entity.SaveToFile(sfdOutput.FileName, CreatePreset());
            }
        }
    }
}
