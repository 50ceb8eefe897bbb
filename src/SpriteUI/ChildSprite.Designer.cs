namespace GameWizard.SpriteUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Aga.Controls.Tree;
	using Aga.Controls.Tree.NodeControls;
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// SpriteUI is the main class for visually editing a sprite.
	/// </summary>
	public partial class ChildSprite : System.Windows.Forms.Form
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChildSprite));
			this.toolStripContainer           = new System.Windows.Forms.ToolStripContainer();
			this.statusStripChild             = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1        = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelZoom     = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelX        = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelY        = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelW        = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelH        = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelColor    = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelScreenX  = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelScreenY  = new System.Windows.Forms.ToolStripStatusLabel();
			this.splitContainerMain           = new System.Windows.Forms.SplitContainer();
			this.scMainLeft                   = new System.Windows.Forms.SplitContainer();
			this.groupBox1                    = new System.Windows.Forms.GroupBox();
			this.treeSpriteAdv                = new Aga.Controls.Tree.TreeViewAdv();
			this.cmsTreeView                  = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiTreeViewAddNew           = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiTreeViewInsertItem       = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiTreeViewClone            = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiTreeViewDelete           = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator24         = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiTreeViewMoveUp           = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiTreeViewMoveDown         = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator23         = new System.Windows.Forms.ToolStripSeparator();
			this.centerEntityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.goToLinkedEntityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.revealInThumbViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.whereIsIusedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.createAFrameForEachModuleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nodeIcon                     = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeTextBox                  = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.groupBoxProperty             = new System.Windows.Forms.GroupBox();
			this.propertyGrid                 = new System.Windows.Forms.PropertyGrid();
			this.scMainRight                  = new System.Windows.Forms.SplitContainer();
			this.loadingProgressBar1          = new GameWizard.UI.LoadingProgressBar();
			this.pictureBoxBackBuffer         = new Canvas();
			this.tsModuleWands                = new System.Windows.Forms.ToolStrip();
			this.tsbWand                      = new System.Windows.Forms.ToolStripButton();
			this.tsbFindAllModules            = new System.Windows.Forms.ToolStripButton();
			this.tsbFindAllModulesInAllImages = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator10         = new System.Windows.Forms.ToolStripSeparator();
			this.tsddbFindMethod              = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmiBruteFroce               = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiEnergyMethod             = new System.Windows.Forms.ToolStripMenuItem();
			this.tsddbViewImage               = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmiNormal                   = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8          = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiNormalWithAlfa           = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiNormalTruncated          = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiNormalTruncatedWithAlfa  = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiBlackandWhite            = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiBlackandWhiteTruncated   = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiWhiteWithAlfa            = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiWhiteTruncatedWithAlfa   = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9          = new System.Windows.Forms.ToolStripSeparator();
			this.transformDepthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tstbDepth                    = new System.Windows.Forms.ToolStripTextBox();
			this.tsUndoRedo                   = new System.Windows.Forms.ToolStrip();
			this.selectMoveScaletoolStripButton = new System.Windows.Forms.ToolStripButton();
			this.rotatetoolStripButton        = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator18         = new System.Windows.Forms.ToolStripSeparator();
			this.tsbUndo                      = new System.Windows.Forms.ToolStripButton();
			this.tsbRedo                      = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator15         = new System.Windows.Forms.ToolStripSeparator();
			this.tsbNavigateBackward          = new System.Windows.Forms.ToolStripButton();
			this.tsbNavigateForward           = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator22         = new System.Windows.Forms.ToolStripSeparator();
			this.tsbGoToModules               = new System.Windows.Forms.ToolStripButton();
			this.tsbGoToFrames                = new System.Windows.Forms.ToolStripButton();
			this.tsbGoToAnimations            = new System.Windows.Forms.ToolStripButton();
			this.tsbGoToImages                = new System.Windows.Forms.ToolStripButton();
			this.tsAnim                       = new System.Windows.Forms.ToolStrip();
			this.tsmiFPSCurrent               = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmiFPS1                     = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS2                     = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS4                     = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS5                     = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS8                     = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS10                    = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS12                    = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS15                    = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS20                    = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS25                    = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFPS30                    = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4          = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiFPSCustom                = new System.Windows.Forms.ToolStripMenuItem();
			this.tstbFPS                      = new System.Windows.Forms.ToolStripTextBox();
			this.tsbPlay                      = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator11         = new System.Windows.Forms.ToolStripSeparator();
			this.tsbViewAxes                  = new System.Windows.Forms.ToolStripButton();
			this.tsbViewBackground            = new System.Windows.Forms.ToolStripButton();
			this.tsbViewMinorGrid             = new System.Windows.Forms.ToolStripButton();
			this.tsbViewMajorGrid             = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13         = new System.Windows.Forms.ToolStripSeparator();
			this.tsbShowItemCenter            = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator14         = new System.Windows.Forms.ToolStripSeparator();
			this.tsbShowSelection             = new System.Windows.Forms.ToolStripButton();
			this.tsbShowAllModules            = new System.Windows.Forms.ToolStripButton();
			this.tsbShowAllModulesLink        = new System.Windows.Forms.ToolStripButton();
			this.tsbShowAllFramesLink         = new System.Windows.Forms.ToolStripButton();
			this.tsSprite                     = new System.Windows.Forms.ToolStrip();
			this.tsbAdd                       = new System.Windows.Forms.ToolStripButton();
			this.tsbInsert                    = new System.Windows.Forms.ToolStripButton();
			this.tsbClone                     = new System.Windows.Forms.ToolStripButton();
			this.tsbDelete                    = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2          = new System.Windows.Forms.ToolStripSeparator();
			this.tsbUp                        = new System.Windows.Forms.ToolStripButton();
			this.tsbDown                      = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12         = new System.Windows.Forms.ToolStripSeparator();
			this.tsbCenterEntity              = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator21         = new System.Windows.Forms.ToolStripSeparator();
			this.flipHtoolStripButton         = new System.Windows.Forms.ToolStripButton();
			this.flipVtoolStripButton         = new System.Windows.Forms.ToolStripButton();
			this.rotateLefttoolStripButton    = new System.Windows.Forms.ToolStripButton();
			this.rotateRighttoolStripButton   = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator20         = new System.Windows.Forms.ToolStripSeparator();
			this.flipH2ToolStripButton        = new System.Windows.Forms.ToolStripButton();
			this.flipV2ToolStripButton        = new System.Windows.Forms.ToolStripButton();
			this.rotateLeft2ToolStripButton   = new System.Windows.Forms.ToolStripButton();
			this.rotateRight2ToolStripButton  = new System.Windows.Forms.ToolStripButton();
			this.msMain                       = new System.Windows.Forms.MenuStrip();
			this.tsmiImport                   = new System.Windows.Forms.ToolStripMenuItem();
			this.importSpriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportSpriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5          = new System.Windows.Forms.ToolStripSeparator();
			this.editToolStripMenuItem        = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSelectMoveScale          = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiRotate                   = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16         = new System.Windows.Forms.ToolStripSeparator();
			this.undoToolStripMenuItem        = new System.Windows.Forms.ToolStripMenuItem();
			this.redoToolStripMenuItem        = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator19         = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiNavigateBackward         = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiNavigateForward          = new System.Windows.Forms.ToolStripMenuItem();
			this.spriteToolStripMenuItem      = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiNewModule                = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiNewFrame                 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiNewAnimation             = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiInsertImage              = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6          = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiMoveUp                   = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveDown                 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDelete                   = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17         = new System.Windows.Forms.ToolStripSeparator();
			this.modulesToolStripMenuItem     = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSplitH                   = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSplitV                   = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiOptimalSplit             = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMerge                    = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem       = new System.Windows.Forms.ToolStripMenuItem();
			this.getsmiGenerateFont           = new System.Windows.Forms.ToolStripMenuItem();
			this.moduleOptimizerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3          = new System.Windows.Forms.ToolStripSeparator();
			this.optionToolStripMenuItem      = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsImages                    = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiAddImage                 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDeleteImage              = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveImageLeft            = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveImageRight           = new System.Windows.Forms.ToolStripMenuItem();
			this.ofdLoadImage                 = new System.Windows.Forms.OpenFileDialog();
			this.sfdSaveSprite                = new System.Windows.Forms.SaveFileDialog();
			this.imgListPlayStop              = new System.Windows.Forms.ImageList(this.components);
			this.timerAnimation               = new System.Windows.Forms.Timer(this.components);
			this.cmsModules                   = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiAddModule                = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDeleteModule             = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveLeftModule           = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveRightModule          = new System.Windows.Forms.ToolStripMenuItem();
			this.generateAFrameFromThisModuleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsFrames                    = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiAddFrame                 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDeleteFrame              = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveLeftFrame            = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveRightFrame           = new System.Windows.Forms.ToolStripMenuItem();
			this.ofdImportSprite              = new System.Windows.Forms.OpenFileDialog();
			this.cmsPBModules                 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiPBAddModule              = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPBDelete                 = new System.Windows.Forms.ToolStripMenuItem();
			this.cloneToolStripMenuItem       = new System.Windows.Forms.ToolStripMenuItem();
			this.whereIsIusedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7          = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiPBSplitH                 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPBSplitV                 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiOptimalSplit1            = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPBMerge                  = new System.Windows.Forms.ToolStripMenuItem();
			this.timerLoading                 = new System.Windows.Forms.Timer(this.components);
			this.cmsPBFrames                  = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiPBFrameAddFrame          = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPBAddFrameModuleLink     = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPBFrameDelete            = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPBFrameClone             = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPBFrameWhereIsUsed       = new System.Windows.Forms.ToolStripMenuItem();
			this.exportAsPNGsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.statusStripChild.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
			this.splitContainerMain.Panel1.SuspendLayout();
			this.splitContainerMain.Panel2.SuspendLayout();
			this.splitContainerMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scMainLeft)).BeginInit();
			this.scMainLeft.Panel1.SuspendLayout();
			this.scMainLeft.Panel2.SuspendLayout();
			this.scMainLeft.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.cmsTreeView.SuspendLayout();
			this.groupBoxProperty.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scMainRight)).BeginInit();
			this.scMainRight.Panel1.SuspendLayout();
			this.scMainRight.SuspendLayout();
			this.tsModuleWands.SuspendLayout();
			this.tsUndoRedo.SuspendLayout();
			this.tsAnim.SuspendLayout();
			this.tsSprite.SuspendLayout();
			this.msMain.SuspendLayout();
			this.cmsImages.SuspendLayout();
			this.cmsModules.SuspendLayout();
			this.cmsFrames.SuspendLayout();
			this.cmsPBModules.SuspendLayout();
			this.cmsPBFrames.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.BottomToolStripPanel
			// 
			this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStripChild);
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Controls.Add(this.splitContainerMain);
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(1368, 631);
			this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer.Name = "toolStripContainer";
			this.toolStripContainer.Size = new System.Drawing.Size(1368, 753);
			this.toolStripContainer.TabIndex = 7;
			this.toolStripContainer.Text = "toolStripContainer";
			// 
			// toolStripContainer.TopToolStripPanel
			// 
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.tsModuleWands);
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.tsUndoRedo);
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.tsAnim);
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.tsSprite);
			// 
			// statusStripChild
			// 
			this.statusStripChild.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStripChild.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							   this.toolStripStatusLabel1,
																							   this.toolStripStatusLabelZoom,
																							   this.toolStripStatusLabelX,
																							   this.toolStripStatusLabelY,
																							   this.toolStripStatusLabelW,
																							   this.toolStripStatusLabelH,
																							   this.toolStripStatusLabelColor,
																							   this.toolStripStatusLabelScreenX,
																							   this.toolStripStatusLabelScreenY});
			this.statusStripChild.Location = new System.Drawing.Point(0, 0);
			this.statusStripChild.Name = "statusStripChild";
			this.statusStripChild.Size = new System.Drawing.Size(1368, 22);
			this.statusStripChild.TabIndex = 0;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(1038, 17);
			this.toolStripStatusLabel1.Spring = true;
			// 
			// toolStripStatusLabelZoom
			// 
			this.toolStripStatusLabelZoom.Name = "toolStripStatusLabelZoom";
			this.toolStripStatusLabelZoom.Size = new System.Drawing.Size(69, 17);
			this.toolStripStatusLabelZoom.Text = "Zoom: 100%";
			// 
			// toolStripStatusLabelX
			// 
			this.toolStripStatusLabelX.Name = "toolStripStatusLabelX";
			this.toolStripStatusLabelX.Size = new System.Drawing.Size(17, 17);
			this.toolStripStatusLabelX.Text = "X:";
			// 
			// toolStripStatusLabelY
			// 
			this.toolStripStatusLabelY.Name = "toolStripStatusLabelY";
			this.toolStripStatusLabelY.Size = new System.Drawing.Size(17, 17);
			this.toolStripStatusLabelY.Text = "Y:";
			// 
			// toolStripStatusLabelW
			// 
			this.toolStripStatusLabelW.Name = "toolStripStatusLabelW";
			this.toolStripStatusLabelW.Size = new System.Drawing.Size(21, 17);
			this.toolStripStatusLabelW.Text = "W:";
			// 
			// toolStripStatusLabelH
			// 
			this.toolStripStatusLabelH.Name = "toolStripStatusLabelH";
			this.toolStripStatusLabelH.Size = new System.Drawing.Size(18, 17);
			this.toolStripStatusLabelH.Text = "H:";
			// 
			// toolStripStatusLabelColor
			// 
			this.toolStripStatusLabelColor.Name = "toolStripStatusLabelColor";
			this.toolStripStatusLabelColor.Size = new System.Drawing.Size(67, 17);
			this.toolStripStatusLabelColor.Text = "0xFFFFFFFF";
			// 
			// toolStripStatusLabelScreenX
			// 
			this.toolStripStatusLabelScreenX.Name = "toolStripStatusLabelScreenX";
			this.toolStripStatusLabelScreenX.Size = new System.Drawing.Size(53, 17);
			this.toolStripStatusLabelScreenX.Text = "ScreenX: ";
			// 
			// toolStripStatusLabelScreenY
			// 
			this.toolStripStatusLabelScreenY.Name = "toolStripStatusLabelScreenY";
			this.toolStripStatusLabelScreenY.Size = new System.Drawing.Size(53, 17);
			this.toolStripStatusLabelScreenY.Text = "ScreenY: ";
			// 
			// splitContainerMain
			// 
			this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
			this.splitContainerMain.Name = "splitContainerMain";
			// 
			// splitContainerMain.Panel1
			// 
			this.splitContainerMain.Panel1.Controls.Add(this.scMainLeft);
			// 
			// splitContainerMain.Panel2
			// 
			this.splitContainerMain.Panel2.AutoScroll = true;
			this.splitContainerMain.Panel2.Controls.Add(this.scMainRight);
			this.splitContainerMain.Size = new System.Drawing.Size(1368, 631);
			this.splitContainerMain.SplitterDistance = 526;
			this.splitContainerMain.TabIndex = 0;
			// 
			// scMainLeft
			// 
			this.scMainLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scMainLeft.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.scMainLeft.Location = new System.Drawing.Point(0, 0);
			this.scMainLeft.Name = "scMainLeft";
			this.scMainLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// scMainLeft.Panel1
			// 
			this.scMainLeft.Panel1.Controls.Add(this.groupBox1);
			// 
			// scMainLeft.Panel2
			// 
			this.scMainLeft.Panel2.Controls.Add(this.groupBoxProperty);
			this.scMainLeft.Size = new System.Drawing.Size(526, 631);
			this.scMainLeft.SplitterDistance = 242;
			this.scMainLeft.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.treeSpriteAdv);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(526, 242);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Sprite";
			// 
			// treeSpriteAdv
			// 
			this.treeSpriteAdv.AllowDrop = true;
			this.treeSpriteAdv.BackColor = System.Drawing.SystemColors.Window;
			this.treeSpriteAdv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.treeSpriteAdv.ContextMenuStrip = this.cmsTreeView;
			this.treeSpriteAdv.DefaultToolTipProvider = null;
			this.treeSpriteAdv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeSpriteAdv.DragDropMarkColor = System.Drawing.Color.Black;
			this.treeSpriteAdv.FullRowSelect = true;
			this.treeSpriteAdv.LineColor = System.Drawing.SystemColors.ControlDark;
			this.treeSpriteAdv.Location = new System.Drawing.Point(3, 16);
			this.treeSpriteAdv.Model = null;
			this.treeSpriteAdv.Name = "treeSpriteAdv";
			this.treeSpriteAdv.NodeControls.Add(this.nodeIcon);
			this.treeSpriteAdv.NodeControls.Add(this.nodeTextBox);
			this.treeSpriteAdv.SelectedNode = null;
			this.treeSpriteAdv.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.MultiSameParent;
			this.treeSpriteAdv.Size = new System.Drawing.Size(520, 223);
			this.treeSpriteAdv.TabIndex = 0;
			this.treeSpriteAdv.Text = "treeViewAdv1";
			this.treeSpriteAdv.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeSpriteAdv_ItemDrag);
			this.treeSpriteAdv.NodeAdded += new System.EventHandler<Aga.Controls.Tree.TreeViewAdvEventArgs>(this.treeSpriteAdv_NodeAdded);
			this.treeSpriteAdv.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.treeSpriteAdv_NodeMouseClick);
			this.treeSpriteAdv.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.treeSpriteAdv_NodeMouseDoubleClick);
			this.treeSpriteAdv.SelectionChanged += new System.EventHandler(this.treeSpriteAdv_SelectionChanged);
			this.treeSpriteAdv.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeSpriteAdv_DragDrop);
			this.treeSpriteAdv.DragOver += new System.Windows.Forms.DragEventHandler(this.treeSpriteAdv_DragOver);
			// 
			// cmsTreeView
			// 
			this.cmsTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						 this.tsmiTreeViewAddNew,
																						 this.tsmiTreeViewInsertItem,
																						 this.tsmiTreeViewClone,
																						 this.tsmiTreeViewDelete,
																						 this.toolStripSeparator24,
																						 this.tsmiTreeViewMoveUp,
																						 this.tsmiTreeViewMoveDown,
																						 this.toolStripSeparator23,
																						 this.centerEntityToolStripMenuItem,
																						 this.goToLinkedEntityToolStripMenuItem,
																						 this.revealInThumbViewToolStripMenuItem,
																						 this.whereIsIusedToolStripMenuItem,
																						 this.createAFrameForEachModuleToolStripMenuItem,
																						 this.exportAsPNGsToolStripMenuItem});
			this.cmsTreeView.Name = "cmsTreeView";
			this.cmsTreeView.Size = new System.Drawing.Size(228, 302);
			this.cmsTreeView.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTreeView_Opening);
			// 
			// tsmiTreeViewAddNew
			// 
			this.tsmiTreeViewAddNew.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiTreeViewAddNew.Name = "tsmiTreeViewAddNew";
			this.tsmiTreeViewAddNew.Size = new System.Drawing.Size(227, 22);
			this.tsmiTreeViewAddNew.Text = "Add new";
			this.tsmiTreeViewAddNew.ToolTipText = "Add new item";
			this.tsmiTreeViewAddNew.Click += new System.EventHandler(this.tsmiTreeViewAddNew_Click);
			// 
			// tsmiTreeViewInsertItem
			// 
			this.tsmiTreeViewInsertItem.Image = global::GameWizard.Properties.Resources.InsertItem;
			this.tsmiTreeViewInsertItem.Name = "tsmiTreeViewInsertItem";
			this.tsmiTreeViewInsertItem.Size = new System.Drawing.Size(227, 22);
			this.tsmiTreeViewInsertItem.Text = "Insert";
			this.tsmiTreeViewInsertItem.ToolTipText = "Insert new item";
			this.tsmiTreeViewInsertItem.Click += new System.EventHandler(this.tsmiTreeViewInsertItem_Click);
			// 
			// tsmiTreeViewClone
			// 
			this.tsmiTreeViewClone.Image = global::GameWizard.Properties.Resources.CloneItem;
			this.tsmiTreeViewClone.Name = "tsmiTreeViewClone";
			this.tsmiTreeViewClone.Size = new System.Drawing.Size(227, 22);
			this.tsmiTreeViewClone.Text = "&Clone";
			this.tsmiTreeViewClone.ToolTipText = "Clone selected items";
			this.tsmiTreeViewClone.Click += new System.EventHandler(this.tsmiTreeViewClone_Click);
			// 
			// tsmiTreeViewDelete
			// 
			this.tsmiTreeViewDelete.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsmiTreeViewDelete.Name = "tsmiTreeViewDelete";
			this.tsmiTreeViewDelete.Size = new System.Drawing.Size(227, 22);
			this.tsmiTreeViewDelete.Text = "Delete";
			this.tsmiTreeViewDelete.ToolTipText = "Delete selected items";
			this.tsmiTreeViewDelete.Click += new System.EventHandler(this.tsmiTreeViewDelete_Click);
			// 
			// toolStripSeparator24
			// 
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new System.Drawing.Size(224, 6);
			// 
			// tsmiTreeViewMoveUp
			// 
			this.tsmiTreeViewMoveUp.Image = global::GameWizard.Properties.Resources.MoveUp;
			this.tsmiTreeViewMoveUp.Name = "tsmiTreeViewMoveUp";
			this.tsmiTreeViewMoveUp.Size = new System.Drawing.Size(227, 22);
			this.tsmiTreeViewMoveUp.Text = "Move Up";
			this.tsmiTreeViewMoveUp.ToolTipText = "Move up selected items";
			this.tsmiTreeViewMoveUp.Click += new System.EventHandler(this.tsmiTreeViewMoveUp_Click);
			// 
			// tsmiTreeViewMoveDown
			// 
			this.tsmiTreeViewMoveDown.Image = global::GameWizard.Properties.Resources.MoveDown;
			this.tsmiTreeViewMoveDown.Name = "tsmiTreeViewMoveDown";
			this.tsmiTreeViewMoveDown.Size = new System.Drawing.Size(227, 22);
			this.tsmiTreeViewMoveDown.Text = "Move Down";
			this.tsmiTreeViewMoveDown.ToolTipText = "Move down selected items";
			this.tsmiTreeViewMoveDown.Click += new System.EventHandler(this.tsmiTreeViewMoveDown_Click);
			// 
			// toolStripSeparator23
			// 
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new System.Drawing.Size(224, 6);
			// 
			// centerEntityToolStripMenuItem
			// 
			this.centerEntityToolStripMenuItem.Name = "centerEntityToolStripMenuItem";
			this.centerEntityToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.centerEntityToolStripMenuItem.Text = "Center Entity";
			this.centerEntityToolStripMenuItem.Click += new System.EventHandler(this.centerEntityToolStripMenuItem_Click);
			// 
			// goToLinkedEntityToolStripMenuItem
			// 
			this.goToLinkedEntityToolStripMenuItem.Name = "goToLinkedEntityToolStripMenuItem";
			this.goToLinkedEntityToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.goToLinkedEntityToolStripMenuItem.Text = "Go to Linked Entity";
			this.goToLinkedEntityToolStripMenuItem.Click += new System.EventHandler(this.goToLinkedEntityToolStripMenuItem_Click);
			// 
			// revealInThumbViewToolStripMenuItem
			// 
			this.revealInThumbViewToolStripMenuItem.Name = "revealInThumbViewToolStripMenuItem";
			this.revealInThumbViewToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.revealInThumbViewToolStripMenuItem.Text = "Reveal In thumb view";
			this.revealInThumbViewToolStripMenuItem.Click += new System.EventHandler(this.revealInThumbViewToolStripMenuItem_Click);
			// 
			// whereIsIusedToolStripMenuItem
			// 
			this.whereIsIusedToolStripMenuItem.Name = "whereIsIusedToolStripMenuItem";
			this.whereIsIusedToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.whereIsIusedToolStripMenuItem.Text = "Where Is Iused?";
			// 
			// createAFrameForEachModuleToolStripMenuItem
			// 
			this.createAFrameForEachModuleToolStripMenuItem.Name = "createAFrameForEachModuleToolStripMenuItem";
			this.createAFrameForEachModuleToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.createAFrameForEachModuleToolStripMenuItem.Text = "Create a frame for each module";
			this.createAFrameForEachModuleToolStripMenuItem.Click += new System.EventHandler(this.createAFrameForEachModuleToolStripMenuItem_Click);
			// 
			// nodeIcon
			// 
			this.nodeIcon.DataPropertyName = "Icon";
			this.nodeIcon.LeftMargin = 0;
			this.nodeIcon.ParentColumn = null;
			this.nodeIcon.ScaleMode = Aga.Controls.Tree.ImageScaleMode.ScaleUp;
			// 
			// nodeTextBox
			// 
			this.nodeTextBox.DataPropertyName = "Text";
			this.nodeTextBox.IncrementalSearchEnabled = true;
			this.nodeTextBox.LeftMargin = 3;
			this.nodeTextBox.ParentColumn = null;
			// 
			// groupBoxProperty
			// 
			this.groupBoxProperty.Controls.Add(this.propertyGrid);
			this.groupBoxProperty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxProperty.Location = new System.Drawing.Point(0, 0);
			this.groupBoxProperty.Name = "groupBoxProperty";
			this.groupBoxProperty.Size = new System.Drawing.Size(526, 385);
			this.groupBoxProperty.TabIndex = 9;
			this.groupBoxProperty.TabStop = false;
			this.groupBoxProperty.Text = "Property";
			// 
			// propertyGrid
			// 
			this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.propertyGrid.Location = new System.Drawing.Point(6, 19);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(514, 360);
			this.propertyGrid.TabIndex = 2;
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			this.propertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.propertyGrid_SelectedGridItemChanged);
			// 
			// scMainRight
			// 
			this.scMainRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scMainRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.scMainRight.Location = new System.Drawing.Point(0, 0);
			this.scMainRight.Name = "scMainRight";
			this.scMainRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// scMainRight.Panel1
			// 
			this.scMainRight.Panel1.Controls.Add(this.loadingProgressBar1);
			this.scMainRight.Panel1.Controls.Add(this.pictureBoxBackBuffer);
			// 
			// scMainRight.Panel2
			// 
			this.scMainRight.Panel2.AutoScroll = true;
			this.scMainRight.Panel2.Resize += new System.EventHandler(this.splitContainerUp_Panel2_Resize);
			this.scMainRight.Size = new System.Drawing.Size(838, 631);
			this.scMainRight.SplitterDistance = 478;
			this.scMainRight.TabIndex = 1;
			// 
			// loadingProgressBar1
			// 
			this.loadingProgressBar1.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.loadingProgressBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.loadingProgressBar1.Location = new System.Drawing.Point(245, 193);
			this.loadingProgressBar1.Name = "loadingProgressBar1";
			this.loadingProgressBar1.Size = new System.Drawing.Size(474, 66);
			this.loadingProgressBar1.TabIndex = 1;
			// 
			// pictureBoxBackBuffer
			// 
			this.pictureBoxBackBuffer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxBackBuffer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxBackBuffer.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxBackBuffer.Name = "pictureBoxBackBuffer";
			this.pictureBoxBackBuffer.ScrollX = 0;
			this.pictureBoxBackBuffer.ScrollY = 0;
			this.pictureBoxBackBuffer.Size = new System.Drawing.Size(838, 478);
			this.pictureBoxBackBuffer.TabIndex = 0;
			this.pictureBoxBackBuffer.TabStop = false;
			this.pictureBoxBackBuffer.Zoom = 1F;
			this.pictureBoxBackBuffer.ScrollOffsetsChanged += new ScrollOffsetsChanged(this.pictureBoxBackBuffer_ScrollOffsetsChanged);
			this.pictureBoxBackBuffer.ZoomChanged += new ZoomChanged(this.pictureBoxBackBuffer_ZoomChanged);
			this.pictureBoxBackBuffer.Paint += new PaintEvent(this.pictureBoxBackBuffer_Paint);
			this.pictureBoxBackBuffer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxBackBuffer_MouseDown);
			this.pictureBoxBackBuffer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxBackBuffer_MouseMove);
			this.pictureBoxBackBuffer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxBackBuffer_MouseUp);
			this.pictureBoxBackBuffer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pictureBoxBackBuffer_KeyDown);
			this.pictureBoxBackBuffer.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pictureBoxBackBuffer_KeyUp);
			this.pictureBoxBackBuffer.Resize += new System.EventHandler(this.pictureBoxBackBuffer_Resize);
			// 
			// tsModuleWands
			// 
			this.tsModuleWands.Dock = System.Windows.Forms.DockStyle.None;
			this.tsModuleWands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							this.tsbWand,
																							this.tsbFindAllModules,
																							this.tsbFindAllModulesInAllImages,
																							this.toolStripSeparator10,
																							this.tsddbFindMethod,
																							this.tsddbViewImage});
			this.tsModuleWands.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tsModuleWands.Location = new System.Drawing.Point(3, 0);
			this.tsModuleWands.Name = "tsModuleWands";
			this.tsModuleWands.Size = new System.Drawing.Size(703, 25);
			this.tsModuleWands.TabIndex = 10;
			// 
			// tsbWand
			// 
			this.tsbWand.Enabled = false;
			this.tsbWand.Image = global::GameWizard.Properties.Resources.Wand;
			this.tsbWand.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbWand.Name = "tsbWand";
			this.tsbWand.Size = new System.Drawing.Size(55, 22);
			this.tsbWand.Text = "Wand";
			this.tsbWand.CheckedChanged += new System.EventHandler(this.tsbWand_CheckedChanged);
			this.tsbWand.Click += new System.EventHandler(this.tsbWand_Click);
			this.tsbWand.EnabledChanged += new System.EventHandler(this.tsbWand_EnabledChanged);
			// 
			// tsbFindAllModules
			// 
			this.tsbFindAllModules.Enabled = false;
			this.tsbFindAllModules.Image = global::GameWizard.Properties.Resources.Find;
			this.tsbFindAllModules.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbFindAllModules.Name = "tsbFindAllModules";
			this.tsbFindAllModules.Size = new System.Drawing.Size(175, 22);
			this.tsbFindAllModules.Text = "Find Modules In Current Image";
			this.tsbFindAllModules.Click += new System.EventHandler(this.tsbFindAllModules_Click);
			// 
			// tsbFindAllModulesInAllImages
			// 
			this.tsbFindAllModulesInAllImages.Enabled = false;
			this.tsbFindAllModulesInAllImages.Image = global::GameWizard.Properties.Resources.FindAll;
			this.tsbFindAllModulesInAllImages.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbFindAllModulesInAllImages.Name = "tsbFindAllModulesInAllImages";
			this.tsbFindAllModulesInAllImages.Size = new System.Drawing.Size(168, 22);
			this.tsbFindAllModulesInAllImages.Text = "Find All Modules In All Images";
			this.tsbFindAllModulesInAllImages.Click += new System.EventHandler(this.tsbFindAllModulesInAllImages_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
			// 
			// tsddbFindMethod
			// 
			this.tsddbFindMethod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsddbFindMethod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									 this.tsmiBruteFroce,
																									 this.tsmiEnergyMethod});
			this.tsddbFindMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tsddbFindMethod.Image = ((System.Drawing.Image)(resources.GetObject("tsddbFindMethod.Image")));
			this.tsddbFindMethod.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddbFindMethod.Name = "tsddbFindMethod";
			this.tsddbFindMethod.Size = new System.Drawing.Size(152, 22);
			this.tsddbFindMethod.Text = "Algorithm - Brute Force";
			// 
			// tsmiBruteFroce
			// 
			this.tsmiBruteFroce.Checked = true;
			this.tsmiBruteFroce.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsmiBruteFroce.Name = "tsmiBruteFroce";
			this.tsmiBruteFroce.Size = new System.Drawing.Size(211, 22);
			this.tsmiBruteFroce.Text = "Brute Force";
			this.tsmiBruteFroce.Click += new System.EventHandler(this.tsmiBruteFroce_Click);
			// 
			// tsmiEnergyMethod
			// 
			this.tsmiEnergyMethod.Name = "tsmiEnergyMethod";
			this.tsmiEnergyMethod.Size = new System.Drawing.Size(211, 22);
			this.tsmiEnergyMethod.Text = "Image Truncate Method";
			this.tsmiEnergyMethod.Click += new System.EventHandler(this.tsmiEnergyMethod_Click);
			// 
			// tsddbViewImage
			// 
			this.tsddbViewImage.BackColor = System.Drawing.SystemColors.Control;
			this.tsddbViewImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsddbViewImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									this.tsmiNormal,
																									this.toolStripSeparator8,
																									this.tsmiNormalWithAlfa,
																									this.tsmiNormalTruncated,
																									this.tsmiNormalTruncatedWithAlfa,
																									this.tsmiBlackandWhite,
																									this.tsmiBlackandWhiteTruncated,
																									this.tsmiWhiteWithAlfa,
																									this.tsmiWhiteTruncatedWithAlfa,
																									this.toolStripSeparator9,
																									this.transformDepthToolStripMenuItem});
			this.tsddbViewImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tsddbViewImage.Image = ((System.Drawing.Image)(resources.GetObject("tsddbViewImage.Image")));
			this.tsddbViewImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddbViewImage.Name = "tsddbViewImage";
			this.tsddbViewImage.Size = new System.Drawing.Size(137, 22);
			this.tsddbViewImage.Text = "View Image - Normal";
			// 
			// tsmiNormal
			// 
			this.tsmiNormal.Checked = true;
			this.tsmiNormal.CheckOnClick = true;
			this.tsmiNormal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsmiNormal.Name = "tsmiNormal";
			this.tsmiNormal.Size = new System.Drawing.Size(237, 22);
			this.tsmiNormal.Text = "Normal";
			this.tsmiNormal.Click += new System.EventHandler(this.tsmiNormal_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(234, 6);
			// 
			// tsmiNormalWithAlfa
			// 
			this.tsmiNormalWithAlfa.CheckOnClick = true;
			this.tsmiNormalWithAlfa.Name = "tsmiNormalWithAlfa";
			this.tsmiNormalWithAlfa.Size = new System.Drawing.Size(237, 22);
			this.tsmiNormalWithAlfa.Text = "T. Normal with alfa";
			this.tsmiNormalWithAlfa.ToolTipText = "Transformed normal with alfa";
			this.tsmiNormalWithAlfa.Click += new System.EventHandler(this.tsmiNormalWithAlfa_Click);
			// 
			// tsmiNormalTruncated
			// 
			this.tsmiNormalTruncated.CheckOnClick = true;
			this.tsmiNormalTruncated.Name = "tsmiNormalTruncated";
			this.tsmiNormalTruncated.Size = new System.Drawing.Size(237, 22);
			this.tsmiNormalTruncated.Text = "T. Normal truncated";
			this.tsmiNormalTruncated.ToolTipText = "Transformed normal truncated";
			this.tsmiNormalTruncated.Click += new System.EventHandler(this.tsmiNormalTruncated_Click);
			// 
			// tsmiNormalTruncatedWithAlfa
			// 
			this.tsmiNormalTruncatedWithAlfa.CheckOnClick = true;
			this.tsmiNormalTruncatedWithAlfa.Name = "tsmiNormalTruncatedWithAlfa";
			this.tsmiNormalTruncatedWithAlfa.Size = new System.Drawing.Size(237, 22);
			this.tsmiNormalTruncatedWithAlfa.Text = "T. Normal truncated with alfa";
			this.tsmiNormalTruncatedWithAlfa.ToolTipText = "Transformed normal truncated with alfa";
			this.tsmiNormalTruncatedWithAlfa.Click += new System.EventHandler(this.tsmiNormalTruncatedWithAlfa_Click);
			// 
			// tsmiBlackandWhite
			// 
			this.tsmiBlackandWhite.CheckOnClick = true;
			this.tsmiBlackandWhite.Name = "tsmiBlackandWhite";
			this.tsmiBlackandWhite.Size = new System.Drawing.Size(237, 22);
			this.tsmiBlackandWhite.Text = "T. Black&&White ";
			this.tsmiBlackandWhite.ToolTipText = "Transformed black&&white ";
			this.tsmiBlackandWhite.Click += new System.EventHandler(this.tsmiBlackandWhite_Click);
			// 
			// tsmiBlackandWhiteTruncated
			// 
			this.tsmiBlackandWhiteTruncated.CheckOnClick = true;
			this.tsmiBlackandWhiteTruncated.Name = "tsmiBlackandWhiteTruncated";
			this.tsmiBlackandWhiteTruncated.Size = new System.Drawing.Size(237, 22);
			this.tsmiBlackandWhiteTruncated.Text = "T. Black&&White truncated";
			this.tsmiBlackandWhiteTruncated.ToolTipText = "Transformed black&&white truncated";
			this.tsmiBlackandWhiteTruncated.Click += new System.EventHandler(this.tsmiBlackandWhiteTruncated_Click);
			// 
			// tsmiWhiteWithAlfa
			// 
			this.tsmiWhiteWithAlfa.CheckOnClick = true;
			this.tsmiWhiteWithAlfa.Name = "tsmiWhiteWithAlfa";
			this.tsmiWhiteWithAlfa.Size = new System.Drawing.Size(237, 22);
			this.tsmiWhiteWithAlfa.Text = "T. White with alfa";
			this.tsmiWhiteWithAlfa.ToolTipText = "Transformed white with alfa";
			this.tsmiWhiteWithAlfa.Click += new System.EventHandler(this.tsmiWhiteWithAlfa_Click);
			// 
			// tsmiWhiteTruncatedWithAlfa
			// 
			this.tsmiWhiteTruncatedWithAlfa.CheckOnClick = true;
			this.tsmiWhiteTruncatedWithAlfa.Name = "tsmiWhiteTruncatedWithAlfa";
			this.tsmiWhiteTruncatedWithAlfa.Size = new System.Drawing.Size(237, 22);
			this.tsmiWhiteTruncatedWithAlfa.Text = "T. White truncated with alfa";
			this.tsmiWhiteTruncatedWithAlfa.ToolTipText = "Transformed white truncated with alfa";
			this.tsmiWhiteTruncatedWithAlfa.Click += new System.EventHandler(this.tsmiWhiteTruncatedWithAlfa_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(234, 6);
			// 
			// transformDepthToolStripMenuItem
			// 
			this.transformDepthToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																													 this.tstbDepth});
			this.transformDepthToolStripMenuItem.Name = "transformDepthToolStripMenuItem";
			this.transformDepthToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
			this.transformDepthToolStripMenuItem.Text = "Transform Depth";
			// 
			// tstbDepth
			// 
			this.tstbDepth.Name = "tstbDepth";
			this.tstbDepth.Size = new System.Drawing.Size(100, 21);
			this.tstbDepth.Text = "5";
			this.tstbDepth.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tstbDepth.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tstbDepth_KeyDown);
			// 
			// tsUndoRedo
			// 
			this.tsUndoRedo.Dock = System.Windows.Forms.DockStyle.None;
			this.tsUndoRedo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						this.selectMoveScaletoolStripButton,
																						this.rotatetoolStripButton,
																						this.toolStripSeparator18,
																						this.tsbUndo,
																						this.tsbRedo,
																						this.toolStripSeparator15,
																						this.tsbNavigateBackward,
																						this.tsbNavigateForward,
																						this.toolStripSeparator22,
																						this.tsbGoToModules,
																						this.tsbGoToFrames,
																						this.tsbGoToAnimations,
																						this.tsbGoToImages});
			this.tsUndoRedo.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tsUndoRedo.Location = new System.Drawing.Point(3, 25);
			this.tsUndoRedo.Name = "tsUndoRedo";
			this.tsUndoRedo.Size = new System.Drawing.Size(258, 25);
			this.tsUndoRedo.TabIndex = 12;
			// 
			// selectMoveScaletoolStripButton
			// 
			this.selectMoveScaletoolStripButton.Checked = true;
			this.selectMoveScaletoolStripButton.CheckOnClick = true;
			this.selectMoveScaletoolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.selectMoveScaletoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.selectMoveScaletoolStripButton.Image = global::GameWizard.Properties.Resources.SelectMove;
			this.selectMoveScaletoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.selectMoveScaletoolStripButton.Name = "selectMoveScaletoolStripButton";
			this.selectMoveScaletoolStripButton.Size = new System.Drawing.Size(23, 22);
			this.selectMoveScaletoolStripButton.Text = "Select/Move/Scale";
			this.selectMoveScaletoolStripButton.CheckStateChanged += new System.EventHandler(this.selectMoveScaletoolStripButton_CheckStateChanged);
			// 
			// rotatetoolStripButton
			// 
			this.rotatetoolStripButton.CheckOnClick = true;
			this.rotatetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rotatetoolStripButton.Image = global::GameWizard.Properties.Resources.Rotate;
			this.rotatetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rotatetoolStripButton.Name = "rotatetoolStripButton";
			this.rotatetoolStripButton.Size = new System.Drawing.Size(23, 22);
			this.rotatetoolStripButton.Text = "Rotate";
			this.rotatetoolStripButton.CheckStateChanged += new System.EventHandler(this.rotatetoolStripButton_CheckStateChanged);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbUndo
			// 
			this.tsbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbUndo.Image = global::GameWizard.Properties.Resources.edit_undo;
			this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbUndo.Name = "tsbUndo";
			this.tsbUndo.Size = new System.Drawing.Size(23, 22);
			this.tsbUndo.Text = "Undo";
			this.tsbUndo.ToolTipText = "Undo";
			this.tsbUndo.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			// 
			// tsbRedo
			// 
			this.tsbRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRedo.Image = global::GameWizard.Properties.Resources.edit_redo;
			this.tsbRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRedo.Name = "tsbRedo";
			this.tsbRedo.Size = new System.Drawing.Size(23, 22);
			this.tsbRedo.Text = "Redo";
			this.tsbRedo.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbNavigateBackward
			// 
			this.tsbNavigateBackward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbNavigateBackward.Image = global::GameWizard.Properties.Resources.GoToPrevSelectedEntity;
			this.tsbNavigateBackward.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNavigateBackward.Name = "tsbNavigateBackward";
			this.tsbNavigateBackward.Size = new System.Drawing.Size(23, 22);
			this.tsbNavigateBackward.Text = "Navigate Backwards";
			this.tsbNavigateBackward.Click += new System.EventHandler(this.tsbNavigateBackward_Click);
			// 
			// tsbNavigateForward
			// 
			this.tsbNavigateForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbNavigateForward.Image = global::GameWizard.Properties.Resources.GoToNextSelectedEntity;
			this.tsbNavigateForward.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNavigateForward.Name = "tsbNavigateForward";
			this.tsbNavigateForward.Size = new System.Drawing.Size(23, 22);
			this.tsbNavigateForward.Text = "Navigate Forward";
			this.tsbNavigateForward.Click += new System.EventHandler(this.tsbNavigateForward_Click);
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbGoToModules
			// 
			this.tsbGoToModules.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbGoToModules.Image = ((System.Drawing.Image)(resources.GetObject("tsbGoToModules.Image")));
			this.tsbGoToModules.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbGoToModules.Name = "tsbGoToModules";
			this.tsbGoToModules.Size = new System.Drawing.Size(23, 22);
			this.tsbGoToModules.Text = "M";
			this.tsbGoToModules.Click += new System.EventHandler(this.tsbGoToModules_Click);
			// 
			// tsbGoToFrames
			// 
			this.tsbGoToFrames.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbGoToFrames.Image = ((System.Drawing.Image)(resources.GetObject("tsbGoToFrames.Image")));
			this.tsbGoToFrames.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbGoToFrames.Name = "tsbGoToFrames";
			this.tsbGoToFrames.Size = new System.Drawing.Size(23, 22);
			this.tsbGoToFrames.Text = "F";
			this.tsbGoToFrames.Click += new System.EventHandler(this.tsbGoToFrames_Click);
			// 
			// tsbGoToAnimations
			// 
			this.tsbGoToAnimations.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbGoToAnimations.Image = ((System.Drawing.Image)(resources.GetObject("tsbGoToAnimations.Image")));
			this.tsbGoToAnimations.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbGoToAnimations.Name = "tsbGoToAnimations";
			this.tsbGoToAnimations.Size = new System.Drawing.Size(23, 22);
			this.tsbGoToAnimations.Text = "A";
			this.tsbGoToAnimations.Click += new System.EventHandler(this.tsbGoToAnimations_Click);
			// 
			// tsbGoToImages
			// 
			this.tsbGoToImages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbGoToImages.Image = ((System.Drawing.Image)(resources.GetObject("tsbGoToImages.Image")));
			this.tsbGoToImages.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbGoToImages.Name = "tsbGoToImages";
			this.tsbGoToImages.Size = new System.Drawing.Size(23, 22);
			this.tsbGoToImages.Text = "I";
			this.tsbGoToImages.Click += new System.EventHandler(this.tsbGoToImages_Click);
			// 
			// tsAnim
			// 
			this.tsAnim.Dock = System.Windows.Forms.DockStyle.None;
			this.tsAnim.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					this.tsmiFPSCurrent,
																					this.tsbPlay,
																					this.toolStripSeparator11,
																					this.tsbViewAxes,
																					this.tsbViewBackground,
																					this.tsbViewMinorGrid,
																					this.tsbViewMajorGrid,
																					this.toolStripSeparator13,
																					this.tsbShowItemCenter,
																					this.toolStripSeparator14,
																					this.tsbShowSelection,
																					this.tsbShowAllModules,
																					this.tsbShowAllModulesLink,
																					this.tsbShowAllFramesLink});
			this.tsAnim.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tsAnim.Location = new System.Drawing.Point(3, 50);
			this.tsAnim.Name = "tsAnim";
			this.tsAnim.Size = new System.Drawing.Size(335, 25);
			this.tsAnim.TabIndex = 11;
			// 
			// tsmiFPSCurrent
			// 
			this.tsmiFPSCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsmiFPSCurrent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									this.tsmiFPS1,
																									this.tsmiFPS2,
																									this.tsmiFPS4,
																									this.tsmiFPS5,
																									this.tsmiFPS8,
																									this.tsmiFPS10,
																									this.tsmiFPS12,
																									this.tsmiFPS15,
																									this.tsmiFPS20,
																									this.tsmiFPS25,
																									this.tsmiFPS30,
																									this.toolStripSeparator4,
																									this.tsmiFPSCustom});
			this.tsmiFPSCurrent.Image = ((System.Drawing.Image)(resources.GetObject("tsmiFPSCurrent.Image")));
			this.tsmiFPSCurrent.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsmiFPSCurrent.Name = "tsmiFPSCurrent";
			this.tsmiFPSCurrent.Size = new System.Drawing.Size(53, 22);
			this.tsmiFPSCurrent.Text = "25 FPS";
			this.tsmiFPSCurrent.DropDownOpening += new System.EventHandler(this.tsmiFPSCurrent_DropDownOpening);
			// 
			// tsmiFPS1
			// 
			this.tsmiFPS1.Name = "tsmiFPS1";
			this.tsmiFPS1.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS1.Tag = "1";
			this.tsmiFPS1.Text = "1 FPS";
			this.tsmiFPS1.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS1.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS2
			// 
			this.tsmiFPS2.Name = "tsmiFPS2";
			this.tsmiFPS2.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS2.Tag = "2";
			this.tsmiFPS2.Text = "2 FPS";
			this.tsmiFPS2.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS2.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS4
			// 
			this.tsmiFPS4.Name = "tsmiFPS4";
			this.tsmiFPS4.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS4.Tag = "4";
			this.tsmiFPS4.Text = "4 FPS";
			this.tsmiFPS4.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS4.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS5
			// 
			this.tsmiFPS5.Name = "tsmiFPS5";
			this.tsmiFPS5.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS5.Tag = "5";
			this.tsmiFPS5.Text = "5 FPS";
			this.tsmiFPS5.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS5.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS8
			// 
			this.tsmiFPS8.Name = "tsmiFPS8";
			this.tsmiFPS8.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS8.Tag = "8";
			this.tsmiFPS8.Text = "8 FPS";
			this.tsmiFPS8.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS8.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS10
			// 
			this.tsmiFPS10.Name = "tsmiFPS10";
			this.tsmiFPS10.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS10.Tag = "10";
			this.tsmiFPS10.Text = "10 FPS";
			this.tsmiFPS10.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS10.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS12
			// 
			this.tsmiFPS12.Name = "tsmiFPS12";
			this.tsmiFPS12.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS12.Tag = "12";
			this.tsmiFPS12.Text = "12 FPS";
			this.tsmiFPS12.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS12.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS15
			// 
			this.tsmiFPS15.Name = "tsmiFPS15";
			this.tsmiFPS15.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS15.Tag = "15";
			this.tsmiFPS15.Text = "15 FPS";
			this.tsmiFPS15.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS15.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS20
			// 
			this.tsmiFPS20.Name = "tsmiFPS20";
			this.tsmiFPS20.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS20.Tag = "20";
			this.tsmiFPS20.Text = "20 FPS";
			this.tsmiFPS20.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS20.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS25
			// 
			this.tsmiFPS25.Checked = true;
			this.tsmiFPS25.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsmiFPS25.Name = "tsmiFPS25";
			this.tsmiFPS25.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS25.Tag = "25";
			this.tsmiFPS25.Text = "25 FPS";
			this.tsmiFPS25.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS25.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// tsmiFPS30
			// 
			this.tsmiFPS30.Name = "tsmiFPS30";
			this.tsmiFPS30.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPS30.Tag = "30";
			this.tsmiFPS30.Text = "30 FPS";
			this.tsmiFPS30.CheckStateChanged += new System.EventHandler(this.tsmiFPS_CheckedChanged);
			this.tsmiFPS30.Click += new System.EventHandler(this.tsmiFPS_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(107, 6);
			// 
			// tsmiFPSCustom
			// 
			this.tsmiFPSCustom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								   this.tstbFPS});
			this.tsmiFPSCustom.Name = "tsmiFPSCustom";
			this.tsmiFPSCustom.Size = new System.Drawing.Size(110, 22);
			this.tsmiFPSCustom.Text = "Custom";
			// 
			// tstbFPS
			// 
			this.tstbFPS.Name = "tstbFPS";
			this.tstbFPS.Size = new System.Drawing.Size(100, 21);
			this.tstbFPS.Text = "25";
			this.tstbFPS.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tstbFPS.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tstbFPS_KeyDown);
			// 
			// tsbPlay
			// 
			this.tsbPlay.Image = global::GameWizard.Properties.Resources.Play;
			this.tsbPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbPlay.Name = "tsbPlay";
			this.tsbPlay.Size = new System.Drawing.Size(47, 22);
			this.tsbPlay.Text = "Play";
			this.tsbPlay.Click += new System.EventHandler(this.tsbPlay_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbViewAxes
			// 
			this.tsbViewAxes.Checked = true;
			this.tsbViewAxes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbViewAxes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbViewAxes.Image = global::GameWizard.Properties.Resources.Axes;
			this.tsbViewAxes.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbViewAxes.Name = "tsbViewAxes";
			this.tsbViewAxes.Size = new System.Drawing.Size(23, 22);
			this.tsbViewAxes.Text = "View Axes";
			this.tsbViewAxes.CheckStateChanged += new System.EventHandler(this.tsbViewAxes_CheckStateChanged);
			this.tsbViewAxes.Click += new System.EventHandler(this.tsbViewAxes_Click);
			// 
			// tsbViewBackground
			// 
			this.tsbViewBackground.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbViewBackground.Image = global::GameWizard.Properties.Resources.ViewBackground;
			this.tsbViewBackground.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbViewBackground.Name = "tsbViewBackground";
			this.tsbViewBackground.Size = new System.Drawing.Size(23, 22);
			this.tsbViewBackground.Text = "View Background";
			this.tsbViewBackground.CheckStateChanged += new System.EventHandler(this.tsbViewBackground_CheckStateChanged);
			this.tsbViewBackground.Click += new System.EventHandler(this.tsbViewBackground_Click);
			// 
			// tsbViewMinorGrid
			// 
			this.tsbViewMinorGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbViewMinorGrid.Image = global::GameWizard.Properties.Resources.MinorGrid;
			this.tsbViewMinorGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbViewMinorGrid.Name = "tsbViewMinorGrid";
			this.tsbViewMinorGrid.Size = new System.Drawing.Size(23, 22);
			this.tsbViewMinorGrid.Text = "View Minor Grid";
			this.tsbViewMinorGrid.CheckStateChanged += new System.EventHandler(this.tsbViewMinorGrid_CheckStateChanged);
			this.tsbViewMinorGrid.Click += new System.EventHandler(this.tsbViewMinorGrid_Click);
			// 
			// tsbViewMajorGrid
			// 
			this.tsbViewMajorGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbViewMajorGrid.Image = global::GameWizard.Properties.Resources.MajorGrid;
			this.tsbViewMajorGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbViewMajorGrid.Name = "tsbViewMajorGrid";
			this.tsbViewMajorGrid.Size = new System.Drawing.Size(23, 22);
			this.tsbViewMajorGrid.Text = "Grid";
			this.tsbViewMajorGrid.ToolTipText = "View Major Grid";
			this.tsbViewMajorGrid.CheckStateChanged += new System.EventHandler(this.tsbViewMajorGrid_CheckStateChanged);
			this.tsbViewMajorGrid.Click += new System.EventHandler(this.tsbViewMajorGrid_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbShowItemCenter
			// 
			this.tsbShowItemCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbShowItemCenter.Image = global::GameWizard.Properties.Resources.Pivot;
			this.tsbShowItemCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowItemCenter.Name = "tsbShowItemCenter";
			this.tsbShowItemCenter.Size = new System.Drawing.Size(23, 22);
			this.tsbShowItemCenter.Text = "toolStripButton1";
			this.tsbShowItemCenter.ToolTipText = "Show item center";
			this.tsbShowItemCenter.CheckStateChanged += new System.EventHandler(this.tsbShowItemCenter_CheckStateChanged);
			this.tsbShowItemCenter.Click += new System.EventHandler(this.tsbShowItemCenter_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbShowSelection
			// 
			this.tsbShowSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbShowSelection.Image = global::GameWizard.Properties.Resources.ShowBBox;
			this.tsbShowSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowSelection.Name = "tsbShowSelection";
			this.tsbShowSelection.Size = new System.Drawing.Size(23, 22);
			this.tsbShowSelection.Text = "Show Selection";
			this.tsbShowSelection.CheckStateChanged += new System.EventHandler(this.tsbShowSelection_CheckStateChanged);
			this.tsbShowSelection.Click += new System.EventHandler(this.tsbShowSelection_Click);
			// 
			// tsbShowAllModules
			// 
			this.tsbShowAllModules.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbShowAllModules.Image = global::GameWizard.Properties.Resources.ShowAllModules;
			this.tsbShowAllModules.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowAllModules.Name = "tsbShowAllModules";
			this.tsbShowAllModules.Size = new System.Drawing.Size(23, 22);
			this.tsbShowAllModules.Text = "Show all modules";
			this.tsbShowAllModules.CheckStateChanged += new System.EventHandler(this.tsbShowAllModules_CheckStateChanged);
			this.tsbShowAllModules.Click += new System.EventHandler(this.tsbShowAllModules_Click);
			// 
			// tsbShowAllModulesLink
			// 
			this.tsbShowAllModulesLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbShowAllModulesLink.Image = global::GameWizard.Properties.Resources.ShowAllModuleLinks;
			this.tsbShowAllModulesLink.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowAllModulesLink.Name = "tsbShowAllModulesLink";
			this.tsbShowAllModulesLink.Size = new System.Drawing.Size(23, 22);
			this.tsbShowAllModulesLink.Text = "Show all ModuleLink";
			this.tsbShowAllModulesLink.ToolTipText = "Show all ModuleLink";
			this.tsbShowAllModulesLink.CheckStateChanged += new System.EventHandler(this.tsbShowAllModulesLink_CheckStateChanged);
			this.tsbShowAllModulesLink.Click += new System.EventHandler(this.tsbShowAllModulesLink_Click);
			// 
			// tsbShowAllFramesLink
			// 
			this.tsbShowAllFramesLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbShowAllFramesLink.Image = global::GameWizard.Properties.Resources.ShowAllFrameLinks;
			this.tsbShowAllFramesLink.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbShowAllFramesLink.Name = "tsbShowAllFramesLink";
			this.tsbShowAllFramesLink.Size = new System.Drawing.Size(23, 22);
			this.tsbShowAllFramesLink.Text = "Show all frames link";
			this.tsbShowAllFramesLink.CheckStateChanged += new System.EventHandler(this.tsbShowAllFramesLink_CheckStateChanged);
			this.tsbShowAllFramesLink.Click += new System.EventHandler(this.tsbShowAllFramesLink_Click);
			// 
			// tsSprite
			// 
			this.tsSprite.Dock = System.Windows.Forms.DockStyle.None;
			this.tsSprite.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					  this.tsbAdd,
																					  this.tsbInsert,
																					  this.tsbClone,
																					  this.tsbDelete,
																					  this.toolStripSeparator2,
																					  this.tsbUp,
																					  this.tsbDown,
																					  this.toolStripSeparator12,
																					  this.tsbCenterEntity,
																					  this.toolStripSeparator21,
																					  this.flipHtoolStripButton,
																					  this.flipVtoolStripButton,
																					  this.rotateLefttoolStripButton,
																					  this.rotateRighttoolStripButton,
																					  this.toolStripSeparator20,
																					  this.flipH2ToolStripButton,
																					  this.flipV2ToolStripButton,
																					  this.rotateLeft2ToolStripButton,
																					  this.rotateRight2ToolStripButton});
			this.tsSprite.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tsSprite.Location = new System.Drawing.Point(3, 75);
			this.tsSprite.Name = "tsSprite";
			this.tsSprite.Size = new System.Drawing.Size(631, 25);
			this.tsSprite.TabIndex = 9;
			// 
			// tsbAdd
			// 
			this.tsbAdd.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAdd.Name = "tsbAdd";
			this.tsbAdd.Size = new System.Drawing.Size(70, 22);
			this.tsbAdd.Text = "Add New";
			this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
			// 
			// tsbInsert
			// 
			this.tsbInsert.Image = global::GameWizard.Properties.Resources.InsertItem;
			this.tsbInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInsert.Name = "tsbInsert";
			this.tsbInsert.Size = new System.Drawing.Size(56, 22);
			this.tsbInsert.Text = "Insert";
			this.tsbInsert.Click += new System.EventHandler(this.tsbInsert_Click);
			// 
			// tsbClone
			// 
			this.tsbClone.Image = global::GameWizard.Properties.Resources.CloneItem;
			this.tsbClone.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbClone.Name = "tsbClone";
			this.tsbClone.Size = new System.Drawing.Size(54, 22);
			this.tsbClone.Text = "Clone";
			this.tsbClone.Click += new System.EventHandler(this.tsbClone_Click);
			// 
			// tsbDelete
			// 
			this.tsbDelete.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelete.Name = "tsbDelete";
			this.tsbDelete.Size = new System.Drawing.Size(58, 22);
			this.tsbDelete.Text = "Delete";
			this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbUp
			// 
			this.tsbUp.Image = global::GameWizard.Properties.Resources.MoveUp;
			this.tsbUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbUp.Name = "tsbUp";
			this.tsbUp.Size = new System.Drawing.Size(69, 22);
			this.tsbUp.Text = "Move Up";
			this.tsbUp.Click += new System.EventHandler(this.tsbUp_Click);
			// 
			// tsbDown
			// 
			this.tsbDown.Image = global::GameWizard.Properties.Resources.MoveDown;
			this.tsbDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDown.Name = "tsbDown";
			this.tsbDown.Size = new System.Drawing.Size(83, 22);
			this.tsbDown.Text = "Move Down";
			this.tsbDown.Click += new System.EventHandler(this.tsbDown_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbCenterEntity
			// 
			this.tsbCenterEntity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbCenterEntity.Image = global::GameWizard.Properties.Resources.Center;
			this.tsbCenterEntity.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCenterEntity.Name = "tsbCenterEntity";
			this.tsbCenterEntity.Size = new System.Drawing.Size(23, 22);
			this.tsbCenterEntity.Text = "toolStripButton1";
			this.tsbCenterEntity.ToolTipText = "Center object in (0, 0)";
			this.tsbCenterEntity.Click += new System.EventHandler(this.tsbCenterEntity_Click);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(6, 25);
			// 
			// flipHtoolStripButton
			// 
			this.flipHtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.flipHtoolStripButton.Image = global::GameWizard.Properties.Resources.FlipH;
			this.flipHtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.flipHtoolStripButton.Name = "flipHtoolStripButton";
			this.flipHtoolStripButton.Size = new System.Drawing.Size(23, 22);
			this.flipHtoolStripButton.Text = "Flip Horizontal";
			this.flipHtoolStripButton.ToolTipText = "Flip horizontal";
			this.flipHtoolStripButton.Click += new System.EventHandler(this.flipHtoolStripButton_Click);
			// 
			// flipVtoolStripButton
			// 
			this.flipVtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.flipVtoolStripButton.Image = global::GameWizard.Properties.Resources.FlipV;
			this.flipVtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.flipVtoolStripButton.Name = "flipVtoolStripButton";
			this.flipVtoolStripButton.Size = new System.Drawing.Size(23, 22);
			this.flipVtoolStripButton.Text = "Flip Vertical";
			this.flipVtoolStripButton.ToolTipText = "Flip vertical";
			this.flipVtoolStripButton.Click += new System.EventHandler(this.flipVerticaltoolStripButton_Click);
			// 
			// rotateLefttoolStripButton
			// 
			this.rotateLefttoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rotateLefttoolStripButton.Image = global::GameWizard.Properties.Resources.rotate_left;
			this.rotateLefttoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rotateLefttoolStripButton.Name = "rotateLefttoolStripButton";
			this.rotateLefttoolStripButton.Size = new System.Drawing.Size(23, 22);
			this.rotateLefttoolStripButton.Text = "Rotate Left";
			this.rotateLefttoolStripButton.Click += new System.EventHandler(this.rotateLefttoolStripButton_Click);
			// 
			// rotateRighttoolStripButton
			// 
			this.rotateRighttoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rotateRighttoolStripButton.Image = global::GameWizard.Properties.Resources.rotate_right;
			this.rotateRighttoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rotateRighttoolStripButton.Name = "rotateRighttoolStripButton";
			this.rotateRighttoolStripButton.Size = new System.Drawing.Size(23, 22);
			this.rotateRighttoolStripButton.Text = "Rotate Right";
			this.rotateRighttoolStripButton.Click += new System.EventHandler(this.rotateRighttoolStripButton_Click);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(6, 25);
			// 
			// flipH2ToolStripButton
			// 
			this.flipH2ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.flipH2ToolStripButton.Image = global::GameWizard.Properties.Resources.FlipH2;
			this.flipH2ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.flipH2ToolStripButton.Name = "flipH2ToolStripButton";
			this.flipH2ToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.flipH2ToolStripButton.Text = "Flip Horizontal";
			this.flipH2ToolStripButton.ToolTipText = "Flip horizontal";
			this.flipH2ToolStripButton.Click += new System.EventHandler(this.flipH2ToolStripButton_Click);
			// 
			// flipV2ToolStripButton
			// 
			this.flipV2ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.flipV2ToolStripButton.Image = global::GameWizard.Properties.Resources.FlipV2;
			this.flipV2ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.flipV2ToolStripButton.Name = "flipV2ToolStripButton";
			this.flipV2ToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.flipV2ToolStripButton.Text = "Flip Vertical";
			this.flipV2ToolStripButton.ToolTipText = "Flip vertical";
			this.flipV2ToolStripButton.Click += new System.EventHandler(this.flipV2ToolStripButton_Click);
			// 
			// rotateLeft2ToolStripButton
			// 
			this.rotateLeft2ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rotateLeft2ToolStripButton.Image = global::GameWizard.Properties.Resources.rotate_left2;
			this.rotateLeft2ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rotateLeft2ToolStripButton.Name = "rotateLeft2ToolStripButton";
			this.rotateLeft2ToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.rotateLeft2ToolStripButton.Text = "Rotate Left";
			this.rotateLeft2ToolStripButton.Click += new System.EventHandler(this.rotateLeft2ToolStripButton_Click);
			// 
			// rotateRight2ToolStripButton
			// 
			this.rotateRight2ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rotateRight2ToolStripButton.Image = global::GameWizard.Properties.Resources.rotate_right2;
			this.rotateRight2ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rotateRight2ToolStripButton.Name = "rotateRight2ToolStripButton";
			this.rotateRight2ToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.rotateRight2ToolStripButton.Text = "Rotate Right";
			this.rotateRight2ToolStripButton.Click += new System.EventHandler(this.rotateRight2ToolStripButton_Click);
			// 
			// msMain
			// 
			this.msMain.Dock = System.Windows.Forms.DockStyle.None;
			this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					this.tsmiImport,
																					this.editToolStripMenuItem,
																					this.spriteToolStripMenuItem,
																					this.toolsToolStripMenuItem});
			this.msMain.Location = new System.Drawing.Point(0, 0);
			this.msMain.Name = "msMain";
			this.msMain.Size = new System.Drawing.Size(171, 24);
			this.msMain.TabIndex = 7;
			this.msMain.Text = "menuStrip1";
			this.msMain.Visible = false;
			// 
			// tsmiImport
			// 
			this.tsmiImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								this.importSpriteToolStripMenuItem,
																								this.exportSpriteToolStripMenuItem,
																								this.toolStripSeparator5});
			this.tsmiImport.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.tsmiImport.Name = "tsmiImport";
			this.tsmiImport.Size = new System.Drawing.Size(35, 20);
			this.tsmiImport.Text = "&File";
			// 
			// importSpriteToolStripMenuItem
			// 
			this.importSpriteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.importSpriteToolStripMenuItem.MergeIndex = 5;
			this.importSpriteToolStripMenuItem.Name = "importSpriteToolStripMenuItem";
			this.importSpriteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.I)));
			this.importSpriteToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.importSpriteToolStripMenuItem.Text = "Import Sprite";
			this.importSpriteToolStripMenuItem.Click += new System.EventHandler(this.importSpriteToolStripMenuItem_Click);
			// 
			// exportSpriteToolStripMenuItem
			// 
			this.exportSpriteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.exportSpriteToolStripMenuItem.MergeIndex = 6;
			this.exportSpriteToolStripMenuItem.Name = "exportSpriteToolStripMenuItem";
			this.exportSpriteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.exportSpriteToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.exportSpriteToolStripMenuItem.Text = "Export Sprite";
			this.exportSpriteToolStripMenuItem.Click += new System.EventHandler(this.exportSpriteToolStripMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator5.MergeIndex = 7;
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(200, 6);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																										this.tsmiSelectMoveScale,
																										this.tsmiRotate,
																										this.toolStripSeparator16,
																										this.undoToolStripMenuItem,
																										this.redoToolStripMenuItem,
																										this.toolStripSeparator19,
																										this.tsmiNavigateBackward,
																										this.tsmiNavigateForward});
			this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.editToolStripMenuItem.MergeIndex = 1;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.editToolStripMenuItem.Text = "&Edit";
			this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
			// 
			// tsmiSelectMoveScale
			// 
			this.tsmiSelectMoveScale.Name = "tsmiSelectMoveScale";
			this.tsmiSelectMoveScale.ShortcutKeyDisplayString = "S";
			this.tsmiSelectMoveScale.Size = new System.Drawing.Size(217, 22);
			this.tsmiSelectMoveScale.Text = "Select/Move/Scale";
			this.tsmiSelectMoveScale.Click += new System.EventHandler(this.tsmiSelectMoveScale_Click);
			// 
			// tsmiRotate
			// 
			this.tsmiRotate.Name = "tsmiRotate";
			this.tsmiRotate.ShortcutKeyDisplayString = "R";
			this.tsmiRotate.Size = new System.Drawing.Size(217, 22);
			this.tsmiRotate.Text = "Rotate";
			this.tsmiRotate.Click += new System.EventHandler(this.tsmiRotate_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(214, 6);
			// 
			// undoToolStripMenuItem
			// 
			this.undoToolStripMenuItem.Image = global::GameWizard.Properties.Resources.edit_undo;
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.undoToolStripMenuItem.Text = "Undo";
			this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			// 
			// redoToolStripMenuItem
			// 
			this.redoToolStripMenuItem.Image = global::GameWizard.Properties.Resources.edit_redo;
			this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
			this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.redoToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.redoToolStripMenuItem.Text = "Redo";
			this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(214, 6);
			// 
			// tsmiNavigateBackward
			// 
			this.tsmiNavigateBackward.Name = "tsmiNavigateBackward";
			this.tsmiNavigateBackward.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space) 
				| System.Windows.Forms.Keys.MButton) 
				| System.Windows.Forms.Keys.LButton)));
			this.tsmiNavigateBackward.Size = new System.Drawing.Size(217, 22);
			this.tsmiNavigateBackward.Text = "Navigate Backward";
			this.tsmiNavigateBackward.Click += new System.EventHandler(this.tsbNavigateBackward_Click);
			// 
			// tsmiNavigateForward
			// 
			this.tsmiNavigateForward.Name = "tsmiNavigateForward";
			this.tsmiNavigateForward.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space) 
				| System.Windows.Forms.Keys.MButton) 
				| System.Windows.Forms.Keys.RButton) 
				| System.Windows.Forms.Keys.LButton)));
			this.tsmiNavigateForward.Size = new System.Drawing.Size(217, 22);
			this.tsmiNavigateForward.Text = "Navigate Forward";
			this.tsmiNavigateForward.Click += new System.EventHandler(this.tsbNavigateForward_Click);
			// 
			// spriteToolStripMenuItem
			// 
			this.spriteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																											 this.tsmiNewModule,
																											 this.tsmiNewFrame,
																											 this.tsmiNewAnimation,
																											 this.tsmiInsertImage,
																											 this.toolStripSeparator6,
																											 this.tsmiMoveUp,
																											 this.tsmiMoveDown,
																											 this.tsmiDelete,
																											 this.toolStripSeparator17,
																											 this.modulesToolStripMenuItem});
			this.spriteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.spriteToolStripMenuItem.MergeIndex = 2;
			this.spriteToolStripMenuItem.Name = "spriteToolStripMenuItem";
			this.spriteToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
			this.spriteToolStripMenuItem.Text = "&Sprite";
			// 
			// tsmiNewModule
			// 
			this.tsmiNewModule.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiNewModule.Name = "tsmiNewModule";
			this.tsmiNewModule.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.tsmiNewModule.Size = new System.Drawing.Size(214, 22);
			this.tsmiNewModule.Text = "New Module";
			this.tsmiNewModule.Click += new System.EventHandler(this.tsmiAddModule_Click);
			// 
			// tsmiNewFrame
			// 
			this.tsmiNewFrame.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiNewFrame.Name = "tsmiNewFrame";
			this.tsmiNewFrame.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.F)));
			this.tsmiNewFrame.Size = new System.Drawing.Size(214, 22);
			this.tsmiNewFrame.Text = "&New Frame";
			this.tsmiNewFrame.Click += new System.EventHandler(this.tsmiAddFrame_Click);
			// 
			// tsmiNewAnimation
			// 
			this.tsmiNewAnimation.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiNewAnimation.Name = "tsmiNewAnimation";
			this.tsmiNewAnimation.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.A)));
			this.tsmiNewAnimation.Size = new System.Drawing.Size(214, 22);
			this.tsmiNewAnimation.Text = "&New Animation";
			this.tsmiNewAnimation.Click += new System.EventHandler(this.tsmiAddAnimation_Click);
			// 
			// tsmiInsertImage
			// 
			this.tsmiInsertImage.Image = global::GameWizard.Properties.Resources.AddImage;
			this.tsmiInsertImage.Name = "tsmiInsertImage";
			this.tsmiInsertImage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.tsmiInsertImage.Size = new System.Drawing.Size(214, 22);
			this.tsmiInsertImage.Text = "Add &Image";
			this.tsmiInsertImage.Click += new System.EventHandler(this.tsbAddImage_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(211, 6);
			// 
			// tsmiMoveUp
			// 
			this.tsmiMoveUp.Enabled = false;
			this.tsmiMoveUp.Image = global::GameWizard.Properties.Resources.MoveUp;
			this.tsmiMoveUp.Name = "tsmiMoveUp";
			this.tsmiMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.tsmiMoveUp.Size = new System.Drawing.Size(214, 22);
			this.tsmiMoveUp.Text = "Move &Up";
			this.tsmiMoveUp.Click += new System.EventHandler(this.tsbUp_Click);
			// 
			// tsmiMoveDown
			// 
			this.tsmiMoveDown.Enabled = false;
			this.tsmiMoveDown.Image = global::GameWizard.Properties.Resources.MoveDown;
			this.tsmiMoveDown.Name = "tsmiMoveDown";
			this.tsmiMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J)));
			this.tsmiMoveDown.Size = new System.Drawing.Size(214, 22);
			this.tsmiMoveDown.Text = "Move &Down";
			this.tsmiMoveDown.Click += new System.EventHandler(this.tsbDown_Click);
			// 
			// tsmiDelete
			// 
			this.tsmiDelete.Enabled = false;
			this.tsmiDelete.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsmiDelete.Name = "tsmiDelete";
			this.tsmiDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.tsmiDelete.Size = new System.Drawing.Size(214, 22);
			this.tsmiDelete.Text = "Delete Selected Item";
			this.tsmiDelete.Click += new System.EventHandler(this.tsbDelete_Click);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(211, 6);
			// 
			// modulesToolStripMenuItem
			// 
			this.modulesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																											  this.tsmiSplitH,
																											  this.tsmiSplitV,
																											  this.tsmiOptimalSplit,
																											  this.tsmiMerge});
			this.modulesToolStripMenuItem.Name = "modulesToolStripMenuItem";
			this.modulesToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
			this.modulesToolStripMenuItem.Text = "&Modules";
			// 
			// tsmiSplitH
			// 
			this.tsmiSplitH.Image = global::GameWizard.Properties.Resources.split_horizontal_16x;
			this.tsmiSplitH.Name = "tsmiSplitH";
			this.tsmiSplitH.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.H)));
			this.tsmiSplitH.Size = new System.Drawing.Size(210, 22);
			this.tsmiSplitH.Text = "Split Horizontal";
			this.tsmiSplitH.Click += new System.EventHandler(this.tsmiSplitH_Click);
			// 
			// tsmiSplitV
			// 
			this.tsmiSplitV.Image = global::GameWizard.Properties.Resources.split_vertical_16x;
			this.tsmiSplitV.Name = "tsmiSplitV";
			this.tsmiSplitV.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.V)));
			this.tsmiSplitV.Size = new System.Drawing.Size(210, 22);
			this.tsmiSplitV.Text = "Split Vertical";
			this.tsmiSplitV.Click += new System.EventHandler(this.tsmiSplitV_Click);
			// 
			// tsmiOptimalSplit
			// 
			this.tsmiOptimalSplit.Image = global::GameWizard.Properties.Resources.split_optimal_16x;
			this.tsmiOptimalSplit.Name = "tsmiOptimalSplit";
			this.tsmiOptimalSplit.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.O)));
			this.tsmiOptimalSplit.Size = new System.Drawing.Size(210, 22);
			this.tsmiOptimalSplit.Text = "Optimal Split";
			this.tsmiOptimalSplit.Click += new System.EventHandler(this.tsmiOptimalSplit_Click);
			// 
			// tsmiMerge
			// 
			this.tsmiMerge.Name = "tsmiMerge";
			this.tsmiMerge.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.M)));
			this.tsmiMerge.Size = new System.Drawing.Size(210, 22);
			this.tsmiMerge.Text = "Merge";
			this.tsmiMerge.Click += new System.EventHandler(this.tsmiMerge_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																											this.getsmiGenerateFont,
																											this.moduleOptimizerToolStripMenuItem,
																											this.toolStripSeparator3,
																											this.optionToolStripMenuItem});
			this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolsToolStripMenuItem.MergeIndex = 3;
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.toolsToolStripMenuItem.Text = "&Tools";
			// 
			// getsmiGenerateFont
			// 
			this.getsmiGenerateFont.Name = "getsmiGenerateFont";
			this.getsmiGenerateFont.Size = new System.Drawing.Size(226, 22);
			this.getsmiGenerateFont.Text = "Generate &Font";
			this.getsmiGenerateFont.Click += new System.EventHandler(this.getsmiGenerateFont_Click);
			// 
			// moduleOptimizerToolStripMenuItem
			// 
			this.moduleOptimizerToolStripMenuItem.Name = "moduleOptimizerToolStripMenuItem";
			this.moduleOptimizerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.O)));
			this.moduleOptimizerToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
			this.moduleOptimizerToolStripMenuItem.Text = "&Module Optimizer";
			this.moduleOptimizerToolStripMenuItem.Click += new System.EventHandler(this.moduleOptimizerToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(223, 6);
			// 
			// optionToolStripMenuItem
			// 
			this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
			this.optionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.optionToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
			this.optionToolStripMenuItem.Text = "&Option";
			this.optionToolStripMenuItem.Click += new System.EventHandler(this.optionToolStripMenuItem_Click);
			// 
			// cmsImages
			// 
			this.cmsImages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					   this.tsmiAddImage,
																					   this.tsmiDeleteImage,
																					   this.tsmiMoveImageLeft,
																					   this.tsmiMoveImageRight});
			this.cmsImages.Name = "contextMenuStripImages";
			this.cmsImages.Size = new System.Drawing.Size(166, 92);
			this.cmsImages.Opening += new System.ComponentModel.CancelEventHandler(this.cmsImages_Opening);
			// 
			// tsmiAddImage
			// 
			this.tsmiAddImage.Image = global::GameWizard.Properties.Resources.AddImage;
			this.tsmiAddImage.Name = "tsmiAddImage";
			this.tsmiAddImage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.tsmiAddImage.Size = new System.Drawing.Size(165, 22);
			this.tsmiAddImage.Text = "Add &Image";
			this.tsmiAddImage.Click += new System.EventHandler(this.tsbAddImage_Click);
			// 
			// tsmiDeleteImage
			// 
			this.tsmiDeleteImage.Enabled = false;
			this.tsmiDeleteImage.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsmiDeleteImage.Name = "tsmiDeleteImage";
			this.tsmiDeleteImage.Size = new System.Drawing.Size(165, 22);
			this.tsmiDeleteImage.Text = "Delete Image";
			this.tsmiDeleteImage.Click += new System.EventHandler(this.deleteImageToolStripMenuItem_Click);
			// 
			// tsmiMoveImageLeft
			// 
			this.tsmiMoveImageLeft.Enabled = false;
			this.tsmiMoveImageLeft.Image = global::GameWizard.Properties.Resources.MoveLeft;
			this.tsmiMoveImageLeft.Name = "tsmiMoveImageLeft";
			this.tsmiMoveImageLeft.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K)));
			this.tsmiMoveImageLeft.Size = new System.Drawing.Size(165, 22);
			this.tsmiMoveImageLeft.Text = "Move &Left";
			this.tsmiMoveImageLeft.Click += new System.EventHandler(this.moveLeftToolStripMenuItem_Click);
			// 
			// tsmiMoveImageRight
			// 
			this.tsmiMoveImageRight.Enabled = false;
			this.tsmiMoveImageRight.Image = global::GameWizard.Properties.Resources.MoveRight;
			this.tsmiMoveImageRight.Name = "tsmiMoveImageRight";
			this.tsmiMoveImageRight.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.tsmiMoveImageRight.Size = new System.Drawing.Size(165, 22);
			this.tsmiMoveImageRight.Text = "Move &Right";
			this.tsmiMoveImageRight.Click += new System.EventHandler(this.moveRightToolStripMenuItem_Click);
			// 
			// ofdLoadImage
			// 
			this.ofdLoadImage.FileName = "Add Iimage";
			this.ofdLoadImage.Filter = "Images (BMP, JPG, PNG, GIF)|*.bmp;*.jpg;*.png;*.gif|All Files|*.*";
			this.ofdLoadImage.Multiselect = true;
			// 
			// sfdSaveSprite
			// 
			this.sfdSaveSprite.FileName = "Sprite";
			this.sfdSaveSprite.Filter = "Sprite(*.xml) |*.xml|All Files(*.*)|*.*";
			this.sfdSaveSprite.SupportMultiDottedExtensions = true;
			// 
			// imgListPlayStop
			// 
			this.imgListPlayStop.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListPlayStop.ImageStream")));
			this.imgListPlayStop.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListPlayStop.Images.SetKeyName(0, "Play.png");
			this.imgListPlayStop.Images.SetKeyName(1, "Stop.png");
			// 
			// timerAnimation
			// 
			this.timerAnimation.Enabled = true;
			this.timerAnimation.Interval = 40;
			this.timerAnimation.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// cmsModules
			// 
			this.cmsModules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						this.tsmiAddModule,
																						this.tsmiDeleteModule,
																						this.tsmiMoveLeftModule,
																						this.tsmiMoveRightModule,
																						this.generateAFrameFromThisModuleToolStripMenuItem});
			this.cmsModules.Name = "cmsModules";
			this.cmsModules.Size = new System.Drawing.Size(242, 114);
			this.cmsModules.Opening += new System.ComponentModel.CancelEventHandler(this.cmsModules_Opening);
			// 
			// tsmiAddModule
			// 
			this.tsmiAddModule.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiAddModule.Name = "tsmiAddModule";
			this.tsmiAddModule.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.tsmiAddModule.Size = new System.Drawing.Size(241, 22);
			this.tsmiAddModule.Text = "Add Module";
			this.tsmiAddModule.Click += new System.EventHandler(this.tsmiAddModule_Click);
			// 
			// tsmiDeleteModule
			// 
			this.tsmiDeleteModule.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsmiDeleteModule.Name = "tsmiDeleteModule";
			this.tsmiDeleteModule.Size = new System.Drawing.Size(241, 22);
			this.tsmiDeleteModule.Text = "Delete Module";
			this.tsmiDeleteModule.Click += new System.EventHandler(this.tsmiDeleteModule_Click);
			// 
			// tsmiMoveLeftModule
			// 
			this.tsmiMoveLeftModule.Image = global::GameWizard.Properties.Resources.MoveLeft;
			this.tsmiMoveLeftModule.Name = "tsmiMoveLeftModule";
			this.tsmiMoveLeftModule.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.tsmiMoveLeftModule.Size = new System.Drawing.Size(241, 22);
			this.tsmiMoveLeftModule.Text = "Move Left";
			this.tsmiMoveLeftModule.Click += new System.EventHandler(this.tsmiMoveLeftModule_Click);
			// 
			// tsmiMoveRightModule
			// 
			this.tsmiMoveRightModule.Image = global::GameWizard.Properties.Resources.MoveRight;
			this.tsmiMoveRightModule.Name = "tsmiMoveRightModule";
			this.tsmiMoveRightModule.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J)));
			this.tsmiMoveRightModule.Size = new System.Drawing.Size(241, 22);
			this.tsmiMoveRightModule.Text = "Move Right";
			this.tsmiMoveRightModule.Click += new System.EventHandler(this.tsmiMoveRightModule_Click);
			// 
			// generateAFrameFromThisModuleToolStripMenuItem
			// 
			this.generateAFrameFromThisModuleToolStripMenuItem.Name = "generateAFrameFromThisModuleToolStripMenuItem";
			this.generateAFrameFromThisModuleToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
			this.generateAFrameFromThisModuleToolStripMenuItem.Text = "Generate a frame from this Module";
			this.generateAFrameFromThisModuleToolStripMenuItem.Click += new System.EventHandler(this.generateAFrameFromThisModuleToolStripMenuItem_Click);
			// 
			// cmsFrames
			// 
			this.cmsFrames.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					   this.tsmiAddFrame,
																					   this.tsmiDeleteFrame,
																					   this.tsmiMoveLeftFrame,
																					   this.tsmiMoveRightFrame});
			this.cmsFrames.Name = "cmsFrames";
			this.cmsFrames.Size = new System.Drawing.Size(196, 92);
			this.cmsFrames.Opening += new System.ComponentModel.CancelEventHandler(this.cmsFrames_Opening);
			// 
			// tsmiAddFrame
			// 
			this.tsmiAddFrame.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiAddFrame.Name = "tsmiAddFrame";
			this.tsmiAddFrame.ShortcutKeys = (System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.F));
			this.tsmiAddFrame.Size = new System.Drawing.Size(195, 22);
			this.tsmiAddFrame.Text = "Add Frame";
			this.tsmiAddFrame.Click += new System.EventHandler(this.tsmiAddFrame_Click);
			// 
			// tsmiDeleteFrame
			// 
			this.tsmiDeleteFrame.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsmiDeleteFrame.Name = "tsmiDeleteFrame";
			this.tsmiDeleteFrame.Size = new System.Drawing.Size(195, 22);
			this.tsmiDeleteFrame.Text = "Delete Frame";
			this.tsmiDeleteFrame.Click += new System.EventHandler(this.tsmiDeleteFrame_Click);
			// 
			// tsmiMoveLeftFrame
			// 
			this.tsmiMoveLeftFrame.Image = global::GameWizard.Properties.Resources.MoveLeft;
			this.tsmiMoveLeftFrame.Name = "tsmiMoveLeftFrame";
			this.tsmiMoveLeftFrame.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.H)));
			this.tsmiMoveLeftFrame.Size = new System.Drawing.Size(195, 22);
			this.tsmiMoveLeftFrame.Text = "Move Left";
			this.tsmiMoveLeftFrame.Click += new System.EventHandler(this.tsmiMoveLeftFrame_Click);
			// 
			// tsmiMoveRightFrame
			// 
			this.tsmiMoveRightFrame.Image = global::GameWizard.Properties.Resources.MoveRight;
			this.tsmiMoveRightFrame.Name = "tsmiMoveRightFrame";
			this.tsmiMoveRightFrame.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.J)));
			this.tsmiMoveRightFrame.Size = new System.Drawing.Size(195, 22);
			this.tsmiMoveRightFrame.Text = "Move Right";
			this.tsmiMoveRightFrame.Click += new System.EventHandler(this.tsmiMoveRightFrame_Click);
			// 
			// ofdImportSprite
			// 
			this.ofdImportSprite.FileName = "Sprite";
			this.ofdImportSprite.Filter = "Sprite(*.xml) |*.xml|All Files(*.*)|*.*";
			// 
			// cmsPBModules
			// 
			this.cmsPBModules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						  this.tsmiPBAddModule,
																						  this.tsmiPBDelete,
																						  this.cloneToolStripMenuItem,
																						  this.whereIsIusedToolStripMenuItem1,
																						  this.toolStripSeparator7,
																						  this.tsmiPBSplitH,
																						  this.tsmiPBSplitV,
																						  this.tsmiOptimalSplit1,
																						  this.tsmiPBMerge});
			this.cmsPBModules.Name = "cmsModules";
			this.cmsPBModules.Size = new System.Drawing.Size(211, 186);
			this.cmsPBModules.Opening += new System.ComponentModel.CancelEventHandler(this.cmsPBModules_Opening);
			// 
			// tsmiPBAddModule
			// 
			this.tsmiPBAddModule.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiPBAddModule.Name = "tsmiPBAddModule";
			this.tsmiPBAddModule.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.tsmiPBAddModule.Size = new System.Drawing.Size(210, 22);
			this.tsmiPBAddModule.Text = "Add Module";
			this.tsmiPBAddModule.Click += new System.EventHandler(this.tsmiPBAddModule_Click);
			// 
			// tsmiPBDelete
			// 
			this.tsmiPBDelete.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsmiPBDelete.Name = "tsmiPBDelete";
			this.tsmiPBDelete.Size = new System.Drawing.Size(210, 22);
			this.tsmiPBDelete.Text = "Delete Modules";
			this.tsmiPBDelete.Click += new System.EventHandler(this.tsmiPBDelete_Click);
			// 
			// cloneToolStripMenuItem
			// 
			this.cloneToolStripMenuItem.Image = global::GameWizard.Properties.Resources.CloneItem;
			this.cloneToolStripMenuItem.Name = "cloneToolStripMenuItem";
			this.cloneToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.cloneToolStripMenuItem.Text = "&Clone";
			this.cloneToolStripMenuItem.Click += new System.EventHandler(this.tsbClone_Click);
			// 
			// whereIsIusedToolStripMenuItem1
			// 
			this.whereIsIusedToolStripMenuItem1.Name = "whereIsIusedToolStripMenuItem1";
			this.whereIsIusedToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.whereIsIusedToolStripMenuItem1.Text = "Where Is Iused?";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(207, 6);
			// 
			// tsmiPBSplitH
			// 
			this.tsmiPBSplitH.Image = global::GameWizard.Properties.Resources.split_horizontal_16x;
			this.tsmiPBSplitH.Name = "tsmiPBSplitH";
			this.tsmiPBSplitH.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.H)));
			this.tsmiPBSplitH.Size = new System.Drawing.Size(210, 22);
			this.tsmiPBSplitH.Text = "Split Horizontal";
			this.tsmiPBSplitH.Click += new System.EventHandler(this.tsmiPBSplitH_Click);
			// 
			// tsmiPBSplitV
			// 
			this.tsmiPBSplitV.Image = global::GameWizard.Properties.Resources.split_vertical_16x;
			this.tsmiPBSplitV.Name = "tsmiPBSplitV";
			this.tsmiPBSplitV.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.V)));
			this.tsmiPBSplitV.Size = new System.Drawing.Size(210, 22);
			this.tsmiPBSplitV.Text = "Split Vertical";
			this.tsmiPBSplitV.Click += new System.EventHandler(this.tsmiPBSplitV_Click);
			// 
			// tsmiOptimalSplit1
			// 
			this.tsmiOptimalSplit1.Image = global::GameWizard.Properties.Resources.split_optimal_16x;
			this.tsmiOptimalSplit1.Name = "tsmiOptimalSplit1";
			this.tsmiOptimalSplit1.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.O)));
			this.tsmiOptimalSplit1.Size = new System.Drawing.Size(210, 22);
			this.tsmiOptimalSplit1.Text = "Optimal Split";
			this.tsmiOptimalSplit1.Click += new System.EventHandler(this.tsmiOptimalSplit_Click);
			// 
			// tsmiPBMerge
			// 
			this.tsmiPBMerge.Name = "tsmiPBMerge";
			this.tsmiPBMerge.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.M)));
			this.tsmiPBMerge.Size = new System.Drawing.Size(210, 22);
			this.tsmiPBMerge.Text = "Merge";
			this.tsmiPBMerge.Click += new System.EventHandler(this.tsmiPBMerge_Click);
			// 
			// timerLoading
			// 
			this.timerLoading.Enabled = true;
			this.timerLoading.Tick += new System.EventHandler(this.timerLoading_Tick);
			// 
			// cmsPBFrames
			// 
			this.cmsPBFrames.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						 this.tsmiPBFrameAddFrame,
																						 this.tsmiPBAddFrameModuleLink,
																						 this.tsmiPBFrameDelete,
																						 this.tsmiPBFrameClone,
																						 this.tsmiPBFrameWhereIsUsed});
			this.cmsPBFrames.Name = "cmsModules";
			this.cmsPBFrames.Size = new System.Drawing.Size(195, 114);
			this.cmsPBFrames.Opening += new System.ComponentModel.CancelEventHandler(this.cmsPBFrames_Opening);
			// 
			// tsmiPBFrameAddFrame
			// 
			this.tsmiPBFrameAddFrame.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiPBFrameAddFrame.Name = "tsmiPBFrameAddFrame";
			this.tsmiPBFrameAddFrame.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
				| System.Windows.Forms.Keys.F)));
			this.tsmiPBFrameAddFrame.Size = new System.Drawing.Size(194, 22);
			this.tsmiPBFrameAddFrame.Text = "Add Frame";
			this.tsmiPBFrameAddFrame.Click += new System.EventHandler(this.tsmiPBAddFrame_Click);
			// 
			// tsmiPBAddFrameModuleLink
			// 
			this.tsmiPBAddFrameModuleLink.Image = global::GameWizard.Properties.Resources.AddItem;
			this.tsmiPBAddFrameModuleLink.Name = "tsmiPBAddFrameModuleLink";
			this.tsmiPBAddFrameModuleLink.Size = new System.Drawing.Size(194, 22);
			this.tsmiPBAddFrameModuleLink.Text = "Add ModuleLink";
			this.tsmiPBAddFrameModuleLink.Click += new System.EventHandler(this.tsmiPBAddModuleLink_Click);
			// 
			// tsmiPBFrameDelete
			// 
			this.tsmiPBFrameDelete.Image = global::GameWizard.Properties.Resources.Delete;
			this.tsmiPBFrameDelete.Name = "tsmiPBFrameDelete";
			this.tsmiPBFrameDelete.Size = new System.Drawing.Size(194, 22);
			this.tsmiPBFrameDelete.Text = "Delete";
			this.tsmiPBFrameDelete.Click += new System.EventHandler(this.tsmiPBFrameDelete_Click);
			// 
			// tsmiPBFrameClone
			// 
			this.tsmiPBFrameClone.Image = global::GameWizard.Properties.Resources.CloneItem;
			this.tsmiPBFrameClone.Name = "tsmiPBFrameClone";
			this.tsmiPBFrameClone.Size = new System.Drawing.Size(194, 22);
			this.tsmiPBFrameClone.Text = "&Clone";
			this.tsmiPBFrameClone.Click += new System.EventHandler(this.tsbClone_Click);
			// 
			// tsmiPBFrameWhereIsUsed
			// 
			this.tsmiPBFrameWhereIsUsed.Name = "tsmiPBFrameWhereIsUsed";
			this.tsmiPBFrameWhereIsUsed.Size = new System.Drawing.Size(194, 22);
			this.tsmiPBFrameWhereIsUsed.Text = "Where Is Iused?";
			this.tsmiPBFrameWhereIsUsed.Click += new System.EventHandler(this.tsmiPBFrameWhereIsUsed_Click);
			// 
			// exportAsPNGsToolStripMenuItem
			// 
			this.exportAsPNGsToolStripMenuItem.Name = "exportAsPNGsToolStripMenuItem";
			this.exportAsPNGsToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.exportAsPNGsToolStripMenuItem.Text = "Export as PNGs";
			this.exportAsPNGsToolStripMenuItem.Click += new System.EventHandler(this.exportAsPNGsToolStripMenuItem_Click);
			// 
			// ChildSprite
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1368, 753);
			this.Controls.Add(this.msMain);
			this.Controls.Add(this.toolStripContainer);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "ChildSprite";
			this.ShowIcon = false;
			this.Text = "ChildSprite";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChildSprite_FormClosing);
			this.Load += new System.EventHandler(this.ChildSprite_Load);
			this.SizeChanged += new System.EventHandler(this.ChildSprite_SizeChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChildSprite_KeyDown);
			this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.TopToolStripPanel.PerformLayout();
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.statusStripChild.ResumeLayout(false);
			this.statusStripChild.PerformLayout();
			this.splitContainerMain.Panel1.ResumeLayout(false);
			this.splitContainerMain.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
			this.splitContainerMain.ResumeLayout(false);
			this.scMainLeft.Panel1.ResumeLayout(false);
			this.scMainLeft.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scMainLeft)).EndInit();
			this.scMainLeft.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.cmsTreeView.ResumeLayout(false);
			this.groupBoxProperty.ResumeLayout(false);
			this.scMainRight.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scMainRight)).EndInit();
			this.scMainRight.ResumeLayout(false);
			this.tsModuleWands.ResumeLayout(false);
			this.tsModuleWands.PerformLayout();
			this.tsUndoRedo.ResumeLayout(false);
			this.tsUndoRedo.PerformLayout();
			this.tsAnim.ResumeLayout(false);
			this.tsAnim.PerformLayout();
			this.tsSprite.ResumeLayout(false);
			this.tsSprite.PerformLayout();
			this.msMain.ResumeLayout(false);
			this.msMain.PerformLayout();
			this.cmsImages.ResumeLayout(false);
			this.cmsModules.ResumeLayout(false);
			this.cmsFrames.ResumeLayout(false);
			this.cmsPBModules.ResumeLayout(false);
			this.cmsPBFrames.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
