namespace GameWizard.SpriteUI.Export
{
    partial class ExportSprite
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSprite));
            this.cbFrameLinkComment = new System.Windows.Forms.CheckBox();
            this.cbAnimationsName = new System.Windows.Forms.CheckBox();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.bExport = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.cbExportImages = new System.Windows.Forms.CheckBox();
            this.gbImages = new System.Windows.Forms.GroupBox();
            this.cbImageData = new System.Windows.Forms.CheckBox();
            this.cbImagePalettes = new System.Windows.Forms.CheckBox();
            this.cbImageName = new System.Windows.Forms.CheckBox();
            this.cbImageComment = new System.Windows.Forms.CheckBox();
            this.cbExportAnimations = new System.Windows.Forms.CheckBox();
            this.gbAnimations = new System.Windows.Forms.GroupBox();
            this.cbFrameLinkH = new System.Windows.Forms.CheckBox();
            this.cBoxFrameLinkH = new System.Windows.Forms.ComboBox();
            this.cBoxFrameLinkW = new System.Windows.Forms.ComboBox();
            this.cbFrameLinkW = new System.Windows.Forms.CheckBox();
            this.cbFrameIndex = new System.Windows.Forms.CheckBox();
            this.cboxFrameIndex = new System.Windows.Forms.ComboBox();
            this.cbFrameLinkColor = new System.Windows.Forms.CheckBox();
            this.cbFrameLinkAngle = new System.Windows.Forms.CheckBox();
            this.cbFrameLinkName = new System.Windows.Forms.CheckBox();
            this.cbFrameLinkX = new System.Windows.Forms.CheckBox();
            this.cBoxFrameLinkX = new System.Windows.Forms.ComboBox();
            this.cBoxFrameLinkY = new System.Windows.Forms.ComboBox();
            this.cbAnimationsComment = new System.Windows.Forms.CheckBox();
            this.cbFrameLinkY = new System.Windows.Forms.CheckBox();
            this.cbExportFrames = new System.Windows.Forms.CheckBox();
            this.gbFrames = new System.Windows.Forms.GroupBox();
            this.cbModuleLinkH = new System.Windows.Forms.CheckBox();
            this.cBoxModuleLinkH = new System.Windows.Forms.ComboBox();
            this.cBoxModuleLinkW = new System.Windows.Forms.ComboBox();
            this.cbModuleLinkW = new System.Windows.Forms.CheckBox();
            this.cbModuleIndex = new System.Windows.Forms.CheckBox();
            this.cBoxModuleIndex = new System.Windows.Forms.ComboBox();
            this.cbModuleLinkComment = new System.Windows.Forms.CheckBox();
            this.cbModuleLinkColor = new System.Windows.Forms.CheckBox();
            this.cbModuleLinkAngle = new System.Windows.Forms.CheckBox();
            this.cbModuleLinkName = new System.Windows.Forms.CheckBox();
            this.cbFramesComment = new System.Windows.Forms.CheckBox();
            this.cbFramesName = new System.Windows.Forms.CheckBox();
            this.cbModuleLinkY = new System.Windows.Forms.CheckBox();
            this.cBoxModuleLinkY = new System.Windows.Forms.ComboBox();
            this.cBoxModuleLinkX = new System.Windows.Forms.ComboBox();
            this.cbModuleLinkX = new System.Windows.Forms.CheckBox();
            this.cbExportModules = new System.Windows.Forms.CheckBox();
            this.gbModules = new System.Windows.Forms.GroupBox();
            this.cbModulesComment = new System.Windows.Forms.CheckBox();
            this.cbModulesName = new System.Windows.Forms.CheckBox();
            this.cBoxModuleImageId = new System.Windows.Forms.ComboBox();
            this.cbModulesImageId = new System.Windows.Forms.CheckBox();
            this.cBoxModuleHeight = new System.Windows.Forms.ComboBox();
            this.cbModulesHeight = new System.Windows.Forms.CheckBox();
            this.cbModulesWidth = new System.Windows.Forms.CheckBox();
            this.cBoxModuleWidth = new System.Windows.Forms.ComboBox();
            this.cbModulesY = new System.Windows.Forms.CheckBox();
            this.cBoxModuleY = new System.Windows.Forms.ComboBox();
            this.cBoxModuleX = new System.Windows.Forms.ComboBox();
            this.cbModuleX = new System.Windows.Forms.CheckBox();
            this.msPresets = new System.Windows.Forms.MenuStrip();
            this.presetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sfdSavePreset = new System.Windows.Forms.SaveFileDialog();
            this.ofdLoadPreset = new System.Windows.Forms.OpenFileDialog();
            this.sfdOutput = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tsmiSavePreset = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLoadPreset = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRecentPresets = new System.Windows.Forms.ToolStripMenuItem();
            this.gbAll.SuspendLayout();
            this.gbImages.SuspendLayout();
            this.gbAnimations.SuspendLayout();
            this.gbFrames.SuspendLayout();
            this.gbModules.SuspendLayout();
            this.msPresets.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbFrameLinkComment
            // 
            this.cbFrameLinkComment.AutoSize = true;
            this.cbFrameLinkComment.Location = new System.Drawing.Point(6, 267);
            this.cbFrameLinkComment.Name = "cbFrameLinkComment";
            this.cbFrameLinkComment.Size = new System.Drawing.Size(125, 17);
            this.cbFrameLinkComment.TabIndex = 33;
            this.cbFrameLinkComment.Text = "Frame Link Comment";
            this.cbFrameLinkComment.UseVisualStyleBackColor = true;
            // 
            // cbAnimationsName
            // 
            this.cbAnimationsName.AutoSize = true;
            this.cbAnimationsName.Location = new System.Drawing.Point(6, 18);
            this.cbAnimationsName.Name = "cbAnimationsName";
            this.cbAnimationsName.Size = new System.Drawing.Size(103, 17);
            this.cbAnimationsName.TabIndex = 28;
            this.cbAnimationsName.Text = "Animation Name";
            this.cbAnimationsName.UseVisualStyleBackColor = true;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.bExport);
            this.gbAll.Controls.Add(this.bCancel);
            this.gbAll.Controls.Add(this.cbExportImages);
            this.gbAll.Controls.Add(this.gbImages);
            this.gbAll.Controls.Add(this.cbExportAnimations);
            this.gbAll.Controls.Add(this.gbAnimations);
            this.gbAll.Controls.Add(this.cbExportFrames);
            this.gbAll.Controls.Add(this.gbFrames);
            this.gbAll.Controls.Add(this.cbExportModules);
            this.gbAll.Controls.Add(this.gbModules);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 0);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new System.Drawing.Size(966, 346);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            this.gbAll.Text = "Export";
            // 
            // bExport
            // 
            this.bExport.Location = new System.Drawing.Point(803, 314);
            this.bExport.Name = "bExport";
            this.bExport.Size = new System.Drawing.Size(75, 23);
            this.bExport.TabIndex = 22;
            this.bExport.Text = "Export";
            this.bExport.UseVisualStyleBackColor = true;
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(884, 314);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 21;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // cbExportImages
            // 
            this.cbExportImages.AutoSize = true;
            this.cbExportImages.Location = new System.Drawing.Point(729, 19);
            this.cbExportImages.Name = "cbExportImages";
            this.cbExportImages.Size = new System.Drawing.Size(93, 17);
            this.cbExportImages.TabIndex = 20;
            this.cbExportImages.Text = "Export Images";
            this.cbExportImages.UseVisualStyleBackColor = true;
            this.cbExportImages.CheckedChanged += new System.EventHandler(this.cbExportImages_CheckedChanged);
            // 
            // gbImages
            // 
            this.gbImages.Controls.Add(this.cbImageData);
            this.gbImages.Controls.Add(this.cbImagePalettes);
            this.gbImages.Controls.Add(this.cbImageName);
            this.gbImages.Controls.Add(this.cbImageComment);
            this.gbImages.Enabled = false;
            this.gbImages.Location = new System.Drawing.Point(729, 40);
            this.gbImages.Name = "gbImages";
            this.gbImages.Size = new System.Drawing.Size(222, 121);
            this.gbImages.TabIndex = 19;
            this.gbImages.TabStop = false;
            this.gbImages.Text = "Images";
            // 
            // cbImageData
            // 
            this.cbImageData.AutoSize = true;
            this.cbImageData.Location = new System.Drawing.Point(6, 100);
            this.cbImageData.Name = "cbImageData";
            this.cbImageData.Size = new System.Drawing.Size(81, 17);
            this.cbImageData.TabIndex = 33;
            this.cbImageData.Text = "Image Data";
            this.cbImageData.UseVisualStyleBackColor = true;
            // 
            // cbImagePalettes
            // 
            this.cbImagePalettes.AutoSize = true;
            this.cbImagePalettes.Enabled = false;
            this.cbImagePalettes.Location = new System.Drawing.Point(6, 73);
            this.cbImagePalettes.Name = "cbImagePalettes";
            this.cbImagePalettes.Size = new System.Drawing.Size(96, 17);
            this.cbImagePalettes.TabIndex = 32;
            this.cbImagePalettes.Text = "Image Palettes";
            this.cbImagePalettes.UseVisualStyleBackColor = true;
            // 
            // cbImageName
            // 
            this.cbImageName.AutoSize = true;
            this.cbImageName.Location = new System.Drawing.Point(6, 19);
            this.cbImageName.Name = "cbImageName";
            this.cbImageName.Size = new System.Drawing.Size(86, 17);
            this.cbImageName.TabIndex = 30;
            this.cbImageName.Text = "Image Name";
            this.cbImageName.UseVisualStyleBackColor = true;
            // 
            // cbImageComment
            // 
            this.cbImageComment.AutoSize = true;
            this.cbImageComment.Location = new System.Drawing.Point(6, 46);
            this.cbImageComment.Name = "cbImageComment";
            this.cbImageComment.Size = new System.Drawing.Size(102, 17);
            this.cbImageComment.TabIndex = 31;
            this.cbImageComment.Text = "Image Comment";
            this.cbImageComment.UseVisualStyleBackColor = true;
            // 
            // cbExportAnimations
            // 
            this.cbExportAnimations.AutoSize = true;
            this.cbExportAnimations.Checked = true;
            this.cbExportAnimations.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbExportAnimations.Location = new System.Drawing.Point(489, 19);
            this.cbExportAnimations.Name = "cbExportAnimations";
            this.cbExportAnimations.Size = new System.Drawing.Size(110, 17);
            this.cbExportAnimations.TabIndex = 18;
            this.cbExportAnimations.Text = "Export Animations";
            this.cbExportAnimations.UseVisualStyleBackColor = true;
            this.cbExportAnimations.CheckedChanged += new System.EventHandler(this.cbExportAnimations_CheckedChanged);
            // 
            // gbAnimations
            // 
            this.gbAnimations.Controls.Add(this.cbFrameLinkH);
            this.gbAnimations.Controls.Add(this.cBoxFrameLinkH);
            this.gbAnimations.Controls.Add(this.cBoxFrameLinkW);
            this.gbAnimations.Controls.Add(this.cbFrameLinkW);
            this.gbAnimations.Controls.Add(this.cbFrameIndex);
            this.gbAnimations.Controls.Add(this.cboxFrameIndex);
            this.gbAnimations.Controls.Add(this.cbFrameLinkComment);
            this.gbAnimations.Controls.Add(this.cbFrameLinkColor);
            this.gbAnimations.Controls.Add(this.cbFrameLinkAngle);
            this.gbAnimations.Controls.Add(this.cbAnimationsName);
            this.gbAnimations.Controls.Add(this.cbFrameLinkName);
            this.gbAnimations.Controls.Add(this.cbFrameLinkX);
            this.gbAnimations.Controls.Add(this.cBoxFrameLinkX);
            this.gbAnimations.Controls.Add(this.cBoxFrameLinkY);
            this.gbAnimations.Controls.Add(this.cbAnimationsComment);
            this.gbAnimations.Controls.Add(this.cbFrameLinkY);
            this.gbAnimations.Location = new System.Drawing.Point(489, 40);
            this.gbAnimations.Name = "gbAnimations";
            this.gbAnimations.Size = new System.Drawing.Size(222, 297);
            this.gbAnimations.TabIndex = 17;
            this.gbAnimations.TabStop = false;
            this.gbAnimations.Text = "Animations";
            // 
            // cbFrameLinkH
            // 
            this.cbFrameLinkH.AutoSize = true;
            this.cbFrameLinkH.Checked = true;
            this.cbFrameLinkH.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFrameLinkH.Location = new System.Drawing.Point(6, 143);
            this.cbFrameLinkH.Name = "cbFrameLinkH";
            this.cbFrameLinkH.Size = new System.Drawing.Size(57, 17);
            this.cbFrameLinkH.TabIndex = 35;
            this.cbFrameLinkH.Text = "Height";
            this.cbFrameLinkH.UseVisualStyleBackColor = true;
            // 
            // cBoxFrameLinkH
            // 
            this.cBoxFrameLinkH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxFrameLinkH.FormattingEnabled = true;
            this.cBoxFrameLinkH.Location = new System.Drawing.Point(125, 141);
            this.cBoxFrameLinkH.Name = "cBoxFrameLinkH";
            this.cBoxFrameLinkH.Size = new System.Drawing.Size(88, 21);
            this.cBoxFrameLinkH.TabIndex = 37;
            // 
            // cBoxFrameLinkW
            // 
            this.cBoxFrameLinkW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxFrameLinkW.FormattingEnabled = true;
            this.cBoxFrameLinkW.Location = new System.Drawing.Point(125, 116);
            this.cBoxFrameLinkW.Name = "cBoxFrameLinkW";
            this.cBoxFrameLinkW.Size = new System.Drawing.Size(88, 21);
            this.cBoxFrameLinkW.TabIndex = 36;
            // 
            // cbFrameLinkW
            // 
            this.cbFrameLinkW.AutoSize = true;
            this.cbFrameLinkW.Checked = true;
            this.cbFrameLinkW.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFrameLinkW.Location = new System.Drawing.Point(6, 118);
            this.cbFrameLinkW.Name = "cbFrameLinkW";
            this.cbFrameLinkW.Size = new System.Drawing.Size(54, 17);
            this.cbFrameLinkW.TabIndex = 34;
            this.cbFrameLinkW.Text = "Width";
            this.cbFrameLinkW.UseVisualStyleBackColor = true;
            // 
            // cbFrameIndex
            // 
            this.cbFrameIndex.AutoSize = true;
            this.cbFrameIndex.Checked = true;
            this.cbFrameIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFrameIndex.Location = new System.Drawing.Point(6, 167);
            this.cbFrameIndex.Name = "cbFrameIndex";
            this.cbFrameIndex.Size = new System.Drawing.Size(84, 17);
            this.cbFrameIndex.TabIndex = 26;
            this.cbFrameIndex.Text = "Frame Index";
            this.cbFrameIndex.UseVisualStyleBackColor = true;
            this.cbFrameIndex.CheckedChanged += new System.EventHandler(this.cbFrameIndex_CheckedChanged);
            // 
            // cboxFrameIndex
            // 
            this.cboxFrameIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxFrameIndex.FormattingEnabled = true;
            this.cboxFrameIndex.Location = new System.Drawing.Point(125, 165);
            this.cboxFrameIndex.Name = "cboxFrameIndex";
            this.cboxFrameIndex.Size = new System.Drawing.Size(88, 21);
            this.cboxFrameIndex.TabIndex = 27;
            // 
            // cbFrameLinkColor
            // 
            this.cbFrameLinkColor.AutoSize = true;
            this.cbFrameLinkColor.Checked = true;
            this.cbFrameLinkColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFrameLinkColor.Location = new System.Drawing.Point(6, 217);
            this.cbFrameLinkColor.Name = "cbFrameLinkColor";
            this.cbFrameLinkColor.Size = new System.Drawing.Size(105, 17);
            this.cbFrameLinkColor.TabIndex = 21;
            this.cbFrameLinkColor.Text = "Frame Link Color";
            this.cbFrameLinkColor.UseVisualStyleBackColor = true;
            // 
            // cbFrameLinkAngle
            // 
            this.cbFrameLinkAngle.AutoSize = true;
            this.cbFrameLinkAngle.Checked = true;
            this.cbFrameLinkAngle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFrameLinkAngle.Location = new System.Drawing.Point(6, 192);
            this.cbFrameLinkAngle.Name = "cbFrameLinkAngle";
            this.cbFrameLinkAngle.Size = new System.Drawing.Size(108, 17);
            this.cbFrameLinkAngle.TabIndex = 21;
            this.cbFrameLinkAngle.Text = "Frame Link Angle";
            this.cbFrameLinkAngle.UseVisualStyleBackColor = true;
            // 
            // cbFrameLinkName
            // 
            this.cbFrameLinkName.AutoSize = true;
            this.cbFrameLinkName.Location = new System.Drawing.Point(6, 242);
            this.cbFrameLinkName.Name = "cbFrameLinkName";
            this.cbFrameLinkName.Size = new System.Drawing.Size(109, 17);
            this.cbFrameLinkName.TabIndex = 32;
            this.cbFrameLinkName.Text = "Frame Link Name";
            this.cbFrameLinkName.UseVisualStyleBackColor = true;
            // 
            // cbFrameLinkX
            // 
            this.cbFrameLinkX.AutoSize = true;
            this.cbFrameLinkX.Checked = true;
            this.cbFrameLinkX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFrameLinkX.Location = new System.Drawing.Point(6, 68);
            this.cbFrameLinkX.Name = "cbFrameLinkX";
            this.cbFrameLinkX.Size = new System.Drawing.Size(33, 17);
            this.cbFrameLinkX.TabIndex = 24;
            this.cbFrameLinkX.Text = "X";
            this.cbFrameLinkX.UseVisualStyleBackColor = true;
            this.cbFrameLinkX.CheckedChanged += new System.EventHandler(this.cbFrameLinkX_CheckedChanged);
            // 
            // cBoxFrameLinkX
            // 
            this.cBoxFrameLinkX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxFrameLinkX.FormattingEnabled = true;
            this.cBoxFrameLinkX.Location = new System.Drawing.Point(125, 66);
            this.cBoxFrameLinkX.Name = "cBoxFrameLinkX";
            this.cBoxFrameLinkX.Size = new System.Drawing.Size(88, 21);
            this.cBoxFrameLinkX.TabIndex = 26;
            // 
            // cBoxFrameLinkY
            // 
            this.cBoxFrameLinkY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxFrameLinkY.FormattingEnabled = true;
            this.cBoxFrameLinkY.Location = new System.Drawing.Point(125, 91);
            this.cBoxFrameLinkY.Name = "cBoxFrameLinkY";
            this.cBoxFrameLinkY.Size = new System.Drawing.Size(88, 21);
            this.cBoxFrameLinkY.TabIndex = 27;
            // 
            // cbAnimationsComment
            // 
            this.cbAnimationsComment.AutoSize = true;
            this.cbAnimationsComment.Location = new System.Drawing.Point(6, 43);
            this.cbAnimationsComment.Name = "cbAnimationsComment";
            this.cbAnimationsComment.Size = new System.Drawing.Size(113, 17);
            this.cbAnimationsComment.TabIndex = 29;
            this.cbAnimationsComment.Text = "Animtion Comment";
            this.cbAnimationsComment.UseVisualStyleBackColor = true;
            // 
            // cbFrameLinkY
            // 
            this.cbFrameLinkY.AutoSize = true;
            this.cbFrameLinkY.Checked = true;
            this.cbFrameLinkY.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFrameLinkY.Location = new System.Drawing.Point(6, 93);
            this.cbFrameLinkY.Name = "cbFrameLinkY";
            this.cbFrameLinkY.Size = new System.Drawing.Size(33, 17);
            this.cbFrameLinkY.TabIndex = 25;
            this.cbFrameLinkY.Text = "Y";
            this.cbFrameLinkY.UseVisualStyleBackColor = true;
            this.cbFrameLinkY.CheckedChanged += new System.EventHandler(this.cbFrameLinkY_CheckedChanged);
            // 
            // cbExportFrames
            // 
            this.cbExportFrames.AutoSize = true;
            this.cbExportFrames.Checked = true;
            this.cbExportFrames.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbExportFrames.Location = new System.Drawing.Point(247, 19);
            this.cbExportFrames.Name = "cbExportFrames";
            this.cbExportFrames.Size = new System.Drawing.Size(93, 17);
            this.cbExportFrames.TabIndex = 16;
            this.cbExportFrames.Text = "Export Frames";
            this.cbExportFrames.UseVisualStyleBackColor = true;
            this.cbExportFrames.CheckedChanged += new System.EventHandler(this.cbExportFrames_CheckedChanged);
            // 
            // gbFrames
            // 
            this.gbFrames.Controls.Add(this.cbModuleLinkH);
            this.gbFrames.Controls.Add(this.cBoxModuleLinkH);
            this.gbFrames.Controls.Add(this.cBoxModuleLinkW);
            this.gbFrames.Controls.Add(this.cbModuleLinkW);
            this.gbFrames.Controls.Add(this.cbModuleIndex);
            this.gbFrames.Controls.Add(this.cBoxModuleIndex);
            this.gbFrames.Controls.Add(this.cbModuleLinkComment);
            this.gbFrames.Controls.Add(this.cbModuleLinkColor);
            this.gbFrames.Controls.Add(this.cbModuleLinkAngle);
            this.gbFrames.Controls.Add(this.cbModuleLinkName);
            this.gbFrames.Controls.Add(this.cbFramesComment);
            this.gbFrames.Controls.Add(this.cbFramesName);
            this.gbFrames.Controls.Add(this.cbModuleLinkY);
            this.gbFrames.Controls.Add(this.cBoxModuleLinkY);
            this.gbFrames.Controls.Add(this.cBoxModuleLinkX);
            this.gbFrames.Controls.Add(this.cbModuleLinkX);
            this.gbFrames.Location = new System.Drawing.Point(247, 40);
            this.gbFrames.Name = "gbFrames";
            this.gbFrames.Size = new System.Drawing.Size(222, 297);
            this.gbFrames.TabIndex = 15;
            this.gbFrames.TabStop = false;
            this.gbFrames.Text = "Frames";
            // 
            // cbModuleLinkH
            // 
            this.cbModuleLinkH.AutoSize = true;
            this.cbModuleLinkH.Checked = true;
            this.cbModuleLinkH.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleLinkH.Location = new System.Drawing.Point(9, 143);
            this.cbModuleLinkH.Name = "cbModuleLinkH";
            this.cbModuleLinkH.Size = new System.Drawing.Size(57, 17);
            this.cbModuleLinkH.TabIndex = 27;
            this.cbModuleLinkH.Text = "Height";
            this.cbModuleLinkH.UseVisualStyleBackColor = true;
            // 
            // cBoxModuleLinkH
            // 
            this.cBoxModuleLinkH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleLinkH.FormattingEnabled = true;
            this.cBoxModuleLinkH.Location = new System.Drawing.Point(128, 141);
            this.cBoxModuleLinkH.Name = "cBoxModuleLinkH";
            this.cBoxModuleLinkH.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleLinkH.TabIndex = 29;
            // 
            // cBoxModuleLinkW
            // 
            this.cBoxModuleLinkW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleLinkW.FormattingEnabled = true;
            this.cBoxModuleLinkW.Location = new System.Drawing.Point(128, 116);
            this.cBoxModuleLinkW.Name = "cBoxModuleLinkW";
            this.cBoxModuleLinkW.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleLinkW.TabIndex = 28;
            // 
            // cbModuleLinkW
            // 
            this.cbModuleLinkW.AutoSize = true;
            this.cbModuleLinkW.Checked = true;
            this.cbModuleLinkW.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleLinkW.Location = new System.Drawing.Point(9, 118);
            this.cbModuleLinkW.Name = "cbModuleLinkW";
            this.cbModuleLinkW.Size = new System.Drawing.Size(54, 17);
            this.cbModuleLinkW.TabIndex = 26;
            this.cbModuleLinkW.Text = "Width";
            this.cbModuleLinkW.UseVisualStyleBackColor = true;
            // 
            // cbModuleIndex
            // 
            this.cbModuleIndex.AutoSize = true;
            this.cbModuleIndex.Checked = true;
            this.cbModuleIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleIndex.Location = new System.Drawing.Point(9, 167);
            this.cbModuleIndex.Name = "cbModuleIndex";
            this.cbModuleIndex.Size = new System.Drawing.Size(90, 17);
            this.cbModuleIndex.TabIndex = 24;
            this.cbModuleIndex.Text = "Module Index";
            this.cbModuleIndex.UseVisualStyleBackColor = true;
            this.cbModuleIndex.CheckedChanged += new System.EventHandler(this.cbModuleIndex_CheckedChanged);
            // 
            // cBoxModuleIndex
            // 
            this.cBoxModuleIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleIndex.FormattingEnabled = true;
            this.cBoxModuleIndex.Location = new System.Drawing.Point(128, 165);
            this.cBoxModuleIndex.Name = "cBoxModuleIndex";
            this.cBoxModuleIndex.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleIndex.TabIndex = 25;
            // 
            // cbModuleLinkComment
            // 
            this.cbModuleLinkComment.AutoSize = true;
            this.cbModuleLinkComment.Location = new System.Drawing.Point(9, 267);
            this.cbModuleLinkComment.Name = "cbModuleLinkComment";
            this.cbModuleLinkComment.Size = new System.Drawing.Size(131, 17);
            this.cbModuleLinkComment.TabIndex = 23;
            this.cbModuleLinkComment.Text = "Module Link Comment";
            this.cbModuleLinkComment.UseVisualStyleBackColor = true;
            // 
            // cbModuleLinkColor
            // 
            this.cbModuleLinkColor.AutoSize = true;
            this.cbModuleLinkColor.Checked = true;
            this.cbModuleLinkColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleLinkColor.Location = new System.Drawing.Point(9, 217);
            this.cbModuleLinkColor.Name = "cbModuleLinkColor";
            this.cbModuleLinkColor.Size = new System.Drawing.Size(111, 17);
            this.cbModuleLinkColor.TabIndex = 21;
            this.cbModuleLinkColor.Text = "Module Link Color";
            this.cbModuleLinkColor.UseVisualStyleBackColor = true;
            // 
            // cbModuleLinkAngle
            // 
            this.cbModuleLinkAngle.AutoSize = true;
            this.cbModuleLinkAngle.Checked = true;
            this.cbModuleLinkAngle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleLinkAngle.Location = new System.Drawing.Point(9, 192);
            this.cbModuleLinkAngle.Name = "cbModuleLinkAngle";
            this.cbModuleLinkAngle.Size = new System.Drawing.Size(114, 17);
            this.cbModuleLinkAngle.TabIndex = 21;
            this.cbModuleLinkAngle.Text = "Module Link Angle";
            this.cbModuleLinkAngle.UseVisualStyleBackColor = true;
            // 
            // cbModuleLinkName
            // 
            this.cbModuleLinkName.AutoSize = true;
            this.cbModuleLinkName.Location = new System.Drawing.Point(9, 242);
            this.cbModuleLinkName.Name = "cbModuleLinkName";
            this.cbModuleLinkName.Size = new System.Drawing.Size(115, 17);
            this.cbModuleLinkName.TabIndex = 21;
            this.cbModuleLinkName.Text = "Module Link Name";
            this.cbModuleLinkName.UseVisualStyleBackColor = true;
            // 
            // cbFramesComment
            // 
            this.cbFramesComment.AutoSize = true;
            this.cbFramesComment.Location = new System.Drawing.Point(9, 43);
            this.cbFramesComment.Name = "cbFramesComment";
            this.cbFramesComment.Size = new System.Drawing.Size(102, 17);
            this.cbFramesComment.TabIndex = 16;
            this.cbFramesComment.Text = "Frame Comment";
            this.cbFramesComment.UseVisualStyleBackColor = true;
            // 
            // cbFramesName
            // 
            this.cbFramesName.AutoSize = true;
            this.cbFramesName.Location = new System.Drawing.Point(9, 18);
            this.cbFramesName.Name = "cbFramesName";
            this.cbFramesName.Size = new System.Drawing.Size(86, 17);
            this.cbFramesName.TabIndex = 15;
            this.cbFramesName.Text = "Frame Name";
            this.cbFramesName.UseVisualStyleBackColor = true;
            // 
            // cbModuleLinkY
            // 
            this.cbModuleLinkY.AutoSize = true;
            this.cbModuleLinkY.Checked = true;
            this.cbModuleLinkY.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleLinkY.Location = new System.Drawing.Point(9, 93);
            this.cbModuleLinkY.Name = "cbModuleLinkY";
            this.cbModuleLinkY.Size = new System.Drawing.Size(33, 17);
            this.cbModuleLinkY.TabIndex = 3;
            this.cbModuleLinkY.Text = "Y";
            this.cbModuleLinkY.UseVisualStyleBackColor = true;
            this.cbModuleLinkY.CheckedChanged += new System.EventHandler(this.cbModuleLinkY_CheckedChanged);
            // 
            // cBoxModuleLinkY
            // 
            this.cBoxModuleLinkY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleLinkY.FormattingEnabled = true;
            this.cBoxModuleLinkY.Location = new System.Drawing.Point(128, 91);
            this.cBoxModuleLinkY.Name = "cBoxModuleLinkY";
            this.cBoxModuleLinkY.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleLinkY.TabIndex = 6;
            // 
            // cBoxModuleLinkX
            // 
            this.cBoxModuleLinkX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleLinkX.FormattingEnabled = true;
            this.cBoxModuleLinkX.Location = new System.Drawing.Point(128, 66);
            this.cBoxModuleLinkX.Name = "cBoxModuleLinkX";
            this.cBoxModuleLinkX.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleLinkX.TabIndex = 5;
            // 
            // cbModuleLinkX
            // 
            this.cbModuleLinkX.AutoSize = true;
            this.cbModuleLinkX.Checked = true;
            this.cbModuleLinkX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleLinkX.Location = new System.Drawing.Point(9, 68);
            this.cbModuleLinkX.Name = "cbModuleLinkX";
            this.cbModuleLinkX.Size = new System.Drawing.Size(33, 17);
            this.cbModuleLinkX.TabIndex = 0;
            this.cbModuleLinkX.Text = "X";
            this.cbModuleLinkX.UseVisualStyleBackColor = true;
            this.cbModuleLinkX.CheckedChanged += new System.EventHandler(this.cbModuleLinkX_CheckedChanged);
            // 
            // cbExportModules
            // 
            this.cbExportModules.AutoSize = true;
            this.cbExportModules.Checked = true;
            this.cbExportModules.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbExportModules.Location = new System.Drawing.Point(12, 19);
            this.cbExportModules.Name = "cbExportModules";
            this.cbExportModules.Size = new System.Drawing.Size(99, 17);
            this.cbExportModules.TabIndex = 1;
            this.cbExportModules.Text = "Export Modules";
            this.cbExportModules.UseVisualStyleBackColor = true;
            this.cbExportModules.CheckedChanged += new System.EventHandler(this.cbExportModules_CheckedChanged);
            // 
            // gbModules
            // 
            this.gbModules.Controls.Add(this.cbModulesComment);
            this.gbModules.Controls.Add(this.cbModulesName);
            this.gbModules.Controls.Add(this.cBoxModuleImageId);
            this.gbModules.Controls.Add(this.cbModulesImageId);
            this.gbModules.Controls.Add(this.cBoxModuleHeight);
            this.gbModules.Controls.Add(this.cbModulesHeight);
            this.gbModules.Controls.Add(this.cbModulesWidth);
            this.gbModules.Controls.Add(this.cBoxModuleWidth);
            this.gbModules.Controls.Add(this.cbModulesY);
            this.gbModules.Controls.Add(this.cBoxModuleY);
            this.gbModules.Controls.Add(this.cBoxModuleX);
            this.gbModules.Controls.Add(this.cbModuleX);
            this.gbModules.Location = new System.Drawing.Point(12, 40);
            this.gbModules.Name = "gbModules";
            this.gbModules.Size = new System.Drawing.Size(219, 209);
            this.gbModules.TabIndex = 0;
            this.gbModules.TabStop = false;
            this.gbModules.Text = "Modules";
            // 
            // cbModulesComment
            // 
            this.cbModulesComment.AutoSize = true;
            this.cbModulesComment.Location = new System.Drawing.Point(6, 168);
            this.cbModulesComment.Name = "cbModulesComment";
            this.cbModulesComment.Size = new System.Drawing.Size(108, 17);
            this.cbModulesComment.TabIndex = 12;
            this.cbModulesComment.Text = "Module Comment";
            this.cbModulesComment.UseVisualStyleBackColor = true;
            // 
            // cbModulesName
            // 
            this.cbModulesName.AutoSize = true;
            this.cbModulesName.Location = new System.Drawing.Point(6, 143);
            this.cbModulesName.Name = "cbModulesName";
            this.cbModulesName.Size = new System.Drawing.Size(92, 17);
            this.cbModulesName.TabIndex = 11;
            this.cbModulesName.Text = "Module Name";
            this.cbModulesName.UseVisualStyleBackColor = true;
            // 
            // cBoxModuleImageId
            // 
            this.cBoxModuleImageId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleImageId.FormattingEnabled = true;
            this.cBoxModuleImageId.Location = new System.Drawing.Point(125, 116);
            this.cBoxModuleImageId.Name = "cBoxModuleImageId";
            this.cBoxModuleImageId.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleImageId.TabIndex = 9;
            // 
            // cbModulesImageId
            // 
            this.cbModulesImageId.AutoSize = true;
            this.cbModulesImageId.Checked = true;
            this.cbModulesImageId.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModulesImageId.Location = new System.Drawing.Point(6, 118);
            this.cbModulesImageId.Name = "cbModulesImageId";
            this.cbModulesImageId.Size = new System.Drawing.Size(67, 17);
            this.cbModulesImageId.TabIndex = 4;
            this.cbModulesImageId.Text = "Image Id";
            this.cbModulesImageId.UseVisualStyleBackColor = true;
            this.cbModulesImageId.CheckedChanged += new System.EventHandler(this.cbModulesImageId_CheckedChanged);
            // 
            // cBoxModuleHeight
            // 
            this.cBoxModuleHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleHeight.FormattingEnabled = true;
            this.cBoxModuleHeight.Location = new System.Drawing.Point(125, 91);
            this.cBoxModuleHeight.Name = "cBoxModuleHeight";
            this.cBoxModuleHeight.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleHeight.TabIndex = 8;
            // 
            // cbModulesHeight
            // 
            this.cbModulesHeight.AutoSize = true;
            this.cbModulesHeight.Checked = true;
            this.cbModulesHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModulesHeight.Location = new System.Drawing.Point(6, 93);
            this.cbModulesHeight.Name = "cbModulesHeight";
            this.cbModulesHeight.Size = new System.Drawing.Size(57, 17);
            this.cbModulesHeight.TabIndex = 1;
            this.cbModulesHeight.Text = "Height";
            this.cbModulesHeight.UseVisualStyleBackColor = true;
            this.cbModulesHeight.CheckedChanged += new System.EventHandler(this.cbModulesHeight_CheckedChanged);
            // 
            // cbModulesWidth
            // 
            this.cbModulesWidth.AutoSize = true;
            this.cbModulesWidth.Checked = true;
            this.cbModulesWidth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModulesWidth.Location = new System.Drawing.Point(6, 68);
            this.cbModulesWidth.Name = "cbModulesWidth";
            this.cbModulesWidth.Size = new System.Drawing.Size(54, 17);
            this.cbModulesWidth.TabIndex = 2;
            this.cbModulesWidth.Text = "Width";
            this.cbModulesWidth.UseVisualStyleBackColor = true;
            this.cbModulesWidth.CheckedChanged += new System.EventHandler(this.cbModulesWidth_CheckedChanged);
            // 
            // cBoxModuleWidth
            // 
            this.cBoxModuleWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleWidth.FormattingEnabled = true;
            this.cBoxModuleWidth.Location = new System.Drawing.Point(125, 66);
            this.cBoxModuleWidth.Name = "cBoxModuleWidth";
            this.cBoxModuleWidth.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleWidth.TabIndex = 7;
            // 
            // cbModulesY
            // 
            this.cbModulesY.AutoSize = true;
            this.cbModulesY.Checked = true;
            this.cbModulesY.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModulesY.Location = new System.Drawing.Point(6, 43);
            this.cbModulesY.Name = "cbModulesY";
            this.cbModulesY.Size = new System.Drawing.Size(33, 17);
            this.cbModulesY.TabIndex = 3;
            this.cbModulesY.Text = "Y";
            this.cbModulesY.UseVisualStyleBackColor = true;
            this.cbModulesY.CheckedChanged += new System.EventHandler(this.cbModulesY_CheckedChanged);
            // 
            // cBoxModuleY
            // 
            this.cBoxModuleY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleY.FormattingEnabled = true;
            this.cBoxModuleY.Location = new System.Drawing.Point(125, 41);
            this.cBoxModuleY.Name = "cBoxModuleY";
            this.cBoxModuleY.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleY.TabIndex = 6;
            // 
            // cBoxModuleX
            // 
            this.cBoxModuleX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxModuleX.FormattingEnabled = true;
            this.cBoxModuleX.Location = new System.Drawing.Point(125, 16);
            this.cBoxModuleX.Name = "cBoxModuleX";
            this.cBoxModuleX.Size = new System.Drawing.Size(88, 21);
            this.cBoxModuleX.TabIndex = 5;
            // 
            // cbModuleX
            // 
            this.cbModuleX.AutoSize = true;
            this.cbModuleX.Checked = true;
            this.cbModuleX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModuleX.Location = new System.Drawing.Point(6, 18);
            this.cbModuleX.Name = "cbModuleX";
            this.cbModuleX.Size = new System.Drawing.Size(33, 17);
            this.cbModuleX.TabIndex = 0;
            this.cbModuleX.Text = "X";
            this.cbModuleX.UseVisualStyleBackColor = true;
            this.cbModuleX.CheckedChanged += new System.EventHandler(this.cbModulesX_CheckedChanged);
            // 
            // msPresets
            // 
            this.msPresets.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.presetsToolStripMenuItem});
            this.msPresets.Location = new System.Drawing.Point(0, 0);
            this.msPresets.Name = "msPresets";
            this.msPresets.Size = new System.Drawing.Size(966, 24);
            this.msPresets.TabIndex = 2;
            this.msPresets.Text = "menuStrip1";
            // 
            // presetsToolStripMenuItem
            // 
            this.presetsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSavePreset,
            this.tsmiLoadPreset,
            this.tsmiRecentPresets});
            this.presetsToolStripMenuItem.Name = "presetsToolStripMenuItem";
            this.presetsToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.presetsToolStripMenuItem.Text = "Presets";
            // 
            // sfdSavePreset
            // 
            this.sfdSavePreset.FileName = "Preset";
            this.sfdSavePreset.Filter = "Preset(*.xPreset) |*.xPreset|All Files(*.*)|*.*";
            this.sfdSavePreset.SupportMultiDottedExtensions = true;
            // 
            // ofdLoadPreset
            // 
            this.ofdLoadPreset.FileName = "Preset";
            this.ofdLoadPreset.Filter = "Preset(*.xPreset) |*.xPreset|All Files(*.*)|*.*";
            // 
            // sfdOutput
            // 
            this.sfdOutput.FileName = "Output";
            this.sfdOutput.Filter = "All Files(*.*)|*.*";
            this.sfdOutput.SupportMultiDottedExtensions = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(966, 346);
            this.panel1.TabIndex = 3;
            // 
            // tsmiSavePreset
            // 
            this.tsmiSavePreset.Image = global::GameWizard.Properties.Resources.Save;
            this.tsmiSavePreset.Name = "tsmiSavePreset";
            this.tsmiSavePreset.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tsmiSavePreset.Size = new System.Drawing.Size(171, 22);
            this.tsmiSavePreset.Text = "Save Preset";
            this.tsmiSavePreset.Click += new System.EventHandler(this.tsmiSavePreset_Click);
            // 
            // tsmiLoadPreset
            // 
            this.tsmiLoadPreset.Image = global::GameWizard.Properties.Resources.OpenFile;
            this.tsmiLoadPreset.Name = "tsmiLoadPreset";
            this.tsmiLoadPreset.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsmiLoadPreset.Size = new System.Drawing.Size(171, 22);
            this.tsmiLoadPreset.Text = "Load Preset";
            this.tsmiLoadPreset.Click += new System.EventHandler(this.tsmiLoadPreset_Click);
            // 
            // tsmiRecentPresets
            // 
            this.tsmiRecentPresets.Image = global::GameWizard.Properties.Resources.Save_As;
            this.tsmiRecentPresets.Name = "tsmiRecentPresets";
            this.tsmiRecentPresets.Size = new System.Drawing.Size(171, 22);
            this.tsmiRecentPresets.Text = "Recent Presets";
            this.tsmiRecentPresets.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsmiRecentPresets_DropDownItemClicked);
            // 
            // ExportSprite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(966, 370);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.msPresets);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportSprite";
            this.ShowInTaskbar = false;
            this.Text = "Export";
            this.Load += new System.EventHandler(this.ExportSprite_Load);
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.gbImages.ResumeLayout(false);
            this.gbImages.PerformLayout();
            this.gbAnimations.ResumeLayout(false);
            this.gbAnimations.PerformLayout();
            this.gbFrames.ResumeLayout(false);
            this.gbFrames.PerformLayout();
            this.gbModules.ResumeLayout(false);
            this.gbModules.PerformLayout();
            this.msPresets.ResumeLayout(false);
            this.msPresets.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbFrameLinkComment;
        private System.Windows.Forms.CheckBox cbAnimationsName;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.Button bExport;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.CheckBox cbExportImages;
        private System.Windows.Forms.GroupBox gbImages;
        private System.Windows.Forms.CheckBox cbImageData;
        private System.Windows.Forms.CheckBox cbImagePalettes;
        private System.Windows.Forms.CheckBox cbImageName;
        private System.Windows.Forms.CheckBox cbImageComment;
        private System.Windows.Forms.CheckBox cbExportAnimations;
        private System.Windows.Forms.GroupBox gbAnimations;
        private System.Windows.Forms.CheckBox cbFrameLinkName;
        private System.Windows.Forms.CheckBox cbFrameLinkX;
        private System.Windows.Forms.ComboBox cBoxFrameLinkX;
        private System.Windows.Forms.ComboBox cBoxFrameLinkY;
        private System.Windows.Forms.CheckBox cbAnimationsComment;
        private System.Windows.Forms.CheckBox cbFrameLinkY;
        private System.Windows.Forms.CheckBox cbExportFrames;
        private System.Windows.Forms.GroupBox gbFrames;
        private System.Windows.Forms.CheckBox cbModuleLinkComment;
        private System.Windows.Forms.CheckBox cbModuleLinkName;
        private System.Windows.Forms.CheckBox cbFramesComment;
        private System.Windows.Forms.CheckBox cbFramesName;
        private System.Windows.Forms.CheckBox cbModuleLinkY;
        private System.Windows.Forms.ComboBox cBoxModuleLinkY;
        private System.Windows.Forms.ComboBox cBoxModuleLinkX;
        private System.Windows.Forms.CheckBox cbModuleLinkX;
        private System.Windows.Forms.CheckBox cbExportModules;
        private System.Windows.Forms.GroupBox gbModules;
        private System.Windows.Forms.CheckBox cbModulesComment;
        private System.Windows.Forms.CheckBox cbModulesName;
        private System.Windows.Forms.ComboBox cBoxModuleImageId;
        private System.Windows.Forms.CheckBox cbModulesImageId;
        private System.Windows.Forms.ComboBox cBoxModuleHeight;
        private System.Windows.Forms.CheckBox cbModulesHeight;
        private System.Windows.Forms.CheckBox cbModulesWidth;
        private System.Windows.Forms.ComboBox cBoxModuleWidth;
        private System.Windows.Forms.CheckBox cbModulesY;
        private System.Windows.Forms.ComboBox cBoxModuleY;
        private System.Windows.Forms.ComboBox cBoxModuleX;
        private System.Windows.Forms.CheckBox cbModuleX;
        private System.Windows.Forms.MenuStrip msPresets;
        private System.Windows.Forms.ToolStripMenuItem presetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiSavePreset;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadPreset;
        private System.Windows.Forms.ToolStripMenuItem tsmiRecentPresets;
        private System.Windows.Forms.SaveFileDialog sfdSavePreset;
        private System.Windows.Forms.OpenFileDialog ofdLoadPreset;
        private System.Windows.Forms.SaveFileDialog sfdOutput;
        private System.Windows.Forms.CheckBox cbModuleIndex;
        private System.Windows.Forms.ComboBox cBoxModuleIndex;
        private System.Windows.Forms.CheckBox cbFrameIndex;
        private System.Windows.Forms.ComboBox cboxFrameIndex;
        private System.Windows.Forms.CheckBox cbModuleLinkAngle;
        private System.Windows.Forms.CheckBox cbFrameLinkAngle;
        private System.Windows.Forms.CheckBox cbFrameLinkColor;
        private System.Windows.Forms.CheckBox cbModuleLinkColor;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbModuleLinkH;
        private System.Windows.Forms.ComboBox cBoxModuleLinkH;
        private System.Windows.Forms.ComboBox cBoxModuleLinkW;
        private System.Windows.Forms.CheckBox cbModuleLinkW;
        private System.Windows.Forms.CheckBox cbFrameLinkH;
        private System.Windows.Forms.ComboBox cBoxFrameLinkH;
        private System.Windows.Forms.ComboBox cBoxFrameLinkW;
        private System.Windows.Forms.CheckBox cbFrameLinkW;
    }
}
