/*
 * Declares the controls and editing state of the ChildSprite form, and releases that form's
 * resources when it is disposed. Most fields are private Windows Forms controls, such as menus,
 * tool strips, status labels, dialogs and timers. A few are public, which lets code outside the
 * class reach the main split container, the property grid, the canvas, the tree view and the
 * sprite object. The remaining fields track the current tool, dragging, the property grid
 * selection and the last drop target in the tree. Dispose frees the component container before
 * handing off to the base Form.
 */
using System;
using System.Windows.Forms;
using Aga.Controls.Tree;
using System.ComponentModel;
using System.Threading;

//The sprite workspace will consist of 3 panels. 
//On the left side a divided panel consits of the tree view on the top half, and on the bottom
//part is the property browser. In the middle will be the workspace of the scene as you create
//it. The 3rd panel will be the module panel and its main job will be to sub-divide an image
namespace GameWizard.SpriteUI
{
    public partial class ChildSprite : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// None of the control fields has an initializer, so each is null until it is assigned.
        /// Because ChildSprite is partial, every part of the class can use these fields directly.
        /// </summary>
        private ToolStripContainer toolStripContainer;
        private ContextMenuStrip cmsImages;
        private ToolStripMenuItem tsmiAddImage;
        private ToolStripMenuItem tsmiDeleteImage;
        /// <summary>
        /// An OpenFileDialog keeps its settings, such as the filter and the last file name, between
        /// calls to ShowDialog. Keeping one instance as a field lets those settings carry over
        /// between image loads.
        /// </summary>
        private OpenFileDialog ofdLoadImage;
        private MenuStrip msMain;
        private ToolStripMenuItem spriteToolStripMenuItem;
        private ToolStripMenuItem tsmiMoveImageLeft;
        private ToolStripMenuItem tsmiMoveImageRight;
        /// <summary>
        /// This split container is public, unlike most controls here, so code outside ChildSprite
        /// can reach the form's main layout.
        /// </summary>
        public SplitContainer splitContainerMain;
        private StatusStrip statusStripChild;
        /// <summary>
        /// These labels are separate status strip items, so each one can be updated without
        /// touching the others.
        /// </summary>
        private ToolStripStatusLabel toolStripStatusLabelX;
        private ToolStripStatusLabel toolStripStatusLabelY;
        private ToolStripStatusLabel toolStripStatusLabelW;
        private ToolStripStatusLabel toolStripStatusLabelH;
        private ToolStripStatusLabel toolStripStatusLabelZoom;
        private ToolStrip tsSprite;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbInsert;
        private ToolStripButton tsbClone;
        private ToolStripButton tsbDelete;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbDown;
        private ToolStripButton tsbUp;
        private ToolStrip tsModuleWands;
        private ToolStripButton tsbWand;
        private ToolStripButton tsbFindAllModules;
        private ToolStripButton tsbFindAllModulesInAllImages;
        /// <summary>
        /// Keeping the save dialog in a field, like the open dialogs, lets its settings carry over
        /// between saves.
        /// </summary>
        private SaveFileDialog sfdSaveSprite;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private SplitContainer scMainLeft;
        private GroupBox groupBoxProperty;
        /// <summary>
        /// This field is public, so other classes can set or read the grid's selected object
        /// directly. Those changes bypass ChildSprite.
        /// </summary>
        public PropertyGrid propertyGrid;
        private SplitContainer scMainRight;
        /// <summary>
        /// Public, like the property grid and the tree, so code outside the form can reach the
        /// canvas.
        /// </summary>
        public Canvas pictureBoxBackBuffer;
        private ToolStrip tsAnim;
        private ToolStripButton tsbPlay;
        /// <summary>
        /// A ToolStripDropDownButton opens its own drop-down of menu items. The fixed-rate items,
        /// the separator, the custom item and the text box below are kept as separate fields, so
        /// each one can be handled on its own.
        /// </summary>
        private ToolStripDropDownButton tsmiFPSCurrent;
        private ToolStripMenuItem tsmiFPS1;
        private ToolStripMenuItem tsmiFPS2;
        private ToolStripMenuItem tsmiFPS4;
        private ToolStripMenuItem tsmiFPS5;
        private ToolStripMenuItem tsmiFPS8;
        private ToolStripMenuItem tsmiFPS10;
        private ToolStripMenuItem tsmiFPS12;
        private ToolStripMenuItem tsmiFPS15;
        private ToolStripMenuItem tsmiFPS20;
        private ToolStripMenuItem tsmiFPS25;
        private ToolStripMenuItem tsmiFPS30;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmiFPSCustom;
        private ToolStripTextBox tstbFPS;
        /// <summary>
        /// An ImageList is a non-visual component. It holds images that controls can show by index
        /// or key.
        /// </summary>
        private ImageList imgListPlayStop;
        /// <summary>
        /// The type is fully qualified because both System.Windows.Forms and System.Threading are
        /// imported, and each defines a Timer, so a bare Timer would not compile. The Windows Forms
        /// timer raises Tick on the UI thread, so its handlers can touch controls without
        /// marshalling.
        /// </summary>
        private System.Windows.Forms.Timer timerAnimation;
        private ContextMenuStrip cmsModules;
        private ToolStripMenuItem tsmiAddModule;
        private ContextMenuStrip cmsFrames;
        private ToolStripMenuItem tsmiAddFrame;
        private ToolStripMenuItem tsmiDeleteModule;
        private ToolStripMenuItem tsmiMoveLeftModule;
        private ToolStripMenuItem tsmiMoveRightModule;
        private ToolStripMenuItem tsmiDeleteFrame;
        private ToolStripMenuItem tsmiMoveLeftFrame;
        private ToolStripMenuItem tsmiMoveRightFrame;
        private ToolStripMenuItem modulesToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem moduleOptimizerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem optionToolStripMenuItem;
        private ToolStripMenuItem tsmiImport;
        private ToolStripMenuItem importSpriteToolStripMenuItem;
        private ToolStripMenuItem exportSpriteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private OpenFileDialog ofdImportSprite;
        private ToolStripMenuItem tsmiSplitH;
        private ToolStripMenuItem tsmiSplitV;
        private ToolStripMenuItem tsmiMerge;
        /// <summary>
        /// This is a separate context menu from cmsModules, with its own add, delete, split and
        /// merge items. Each item needs its own field because a ToolStripMenuItem belongs to only
        /// one menu strip at a time.
        /// </summary>
        private ContextMenuStrip cmsPBModules;
        private ToolStripMenuItem tsmiPBAddModule;
        private ToolStripMenuItem tsmiPBDelete;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem tsmiPBSplitH;
        private ToolStripMenuItem tsmiPBSplitV;
        private ToolStripMenuItem tsmiPBMerge;
        private ToolStripDropDownButton tsddbFindMethod;
        private ToolStripMenuItem tsmiBruteFroce;
        private ToolStripMenuItem tsmiEnergyMethod;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripStatusLabel toolStripStatusLabelColor;
        private ToolStripMenuItem cloneToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton tsbViewAxes;
        private ToolStripButton tsbViewBackground;
        private ToolStripButton tsbViewMinorGrid;
        private ToolStripButton tsbViewMajorGrid;
        private ToolStripMenuItem tsmiOptimalSplit;
        private ToolStripMenuItem getsmiGenerateFont;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripMenuItem redoToolStripMenuItem;
        private ToolStripButton tsbShowItemCenter;
        private ToolStrip tsUndoRedo;
        private ToolStripButton tsbUndo;
        private ToolStripButton tsbRedo;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripButton flipHtoolStripButton;
        private ToolStripButton flipVtoolStripButton;
        private ToolStripButton rotateLefttoolStripButton;
        private ToolStripButton rotateRighttoolStripButton;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripButton tsbShowAllModulesLink;
        private ToolStripButton tsbShowAllModules;
        private ToolStripButton tsbShowAllFramesLink;
        private ToolStripButton tsbShowSelection;
        private ContextMenuStrip cmsTreeView;
        private ToolStripMenuItem centerEntityToolStripMenuItem;
        private ToolStripMenuItem goToLinkedEntityToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabelScreenX;
        private ToolStripStatusLabel toolStripStatusLabelScreenY;
        private ToolStripMenuItem tsmiSelectMoveScale;
        private ToolStripMenuItem tsmiRotate;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem tsmiMoveDown;
        private ToolStripMenuItem tsmiMoveUp;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem tsmiDelete;
        private ToolStripMenuItem tsmiInsertImage;
        private ToolStripMenuItem tsmiNewModule;
        private ToolStripMenuItem tsmiNewFrame;
        private ToolStripMenuItem tsmiNewAnimation;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton selectMoveScaletoolStripButton;
        private ToolStripButton rotatetoolStripButton;
        /// <summary>
        /// The type is written with its full namespace, GameWizard.UI, because that namespace is
        /// not among the file's using directives.
        /// </summary>
        private GameWizard.UI.LoadingProgressBar loadingProgressBar1;
        private ToolStripButton tsbNavigateBackward;
        private ToolStripButton tsbNavigateForward;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem tsmiNavigateBackward;
        private ToolStripMenuItem tsmiNavigateForward;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripButton flipH2ToolStripButton;
        private ToolStripButton flipV2ToolStripButton;
        private ToolStripButton rotateLeft2ToolStripButton;
        private ToolStripButton rotateRight2ToolStripButton;
        /// <summary>
        /// In the Aga TreeViewAdv library, node controls such as NodeTextBox and NodeIcon draw each
        /// node's text and icon. Adding them to a tree's node controls makes them render its
        /// columns.
        /// </summary>
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBox;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon;
        private GroupBox groupBox1;
        /// <summary>
        /// The tree is public, so code outside the form can reach it, its selection and its model
        /// directly.
        /// </summary>
        public TreeViewAdv treeSpriteAdv;
        /// <summary>
        /// Also qualified to avoid the clash with System.Threading.Timer. It runs separately from
        /// timerAnimation, and each has its own interval and Tick handlers.
        /// </summary>
        private System.Windows.Forms.Timer timerLoading;
        private ToolStripButton tsbCenterEntity;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem tsmiOptimalSplit1;
        private ToolStripMenuItem whereIsIusedToolStripMenuItem;
        private ToolStripMenuItem whereIsIusedToolStripMenuItem1;
        private ContextMenuStrip cmsPBFrames;
        private ToolStripMenuItem tsmiPBAddFrameModuleLink;
        private ToolStripMenuItem tsmiPBFrameDelete;
        private ToolStripMenuItem tsmiPBFrameClone;
        private ToolStripMenuItem tsmiPBFrameWhereIsUsed;
        private ToolStripMenuItem tsmiPBFrameAddFrame;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripButton tsbGoToModules;
        private ToolStripButton tsbGoToFrames;
        private ToolStripButton tsbGoToAnimations;
        private ToolStripButton tsbGoToImages;
        private ToolStripMenuItem tsmiTreeViewAddNew;
        private ToolStripMenuItem tsmiTreeViewClone;
        private ToolStripMenuItem tsmiTreeViewDelete;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem tsmiTreeViewInsertItem;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripMenuItem tsmiTreeViewMoveUp;
        private ToolStripMenuItem tsmiTreeViewMoveDown;
        private ToolStripMenuItem revealInThumbViewToolStripMenuItem;
        private ToolStripDropDownButton tsddbViewImage;
        private ToolStripMenuItem tsmiNormal;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem tsmiNormalWithAlfa;
        private ToolStripMenuItem tsmiNormalTruncated;
        private ToolStripMenuItem tsmiNormalTruncatedWithAlfa;
        private ToolStripMenuItem tsmiBlackandWhite;
        private ToolStripMenuItem tsmiBlackandWhiteTruncated;
        private ToolStripMenuItem tsmiWhiteWithAlfa;
        private ToolStripMenuItem tsmiWhiteTruncatedWithAlfa;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem transformDepthToolStripMenuItem;
        private ToolStripTextBox tstbDepth;
        private ToolStripMenuItem createAFrameForEachModuleToolStripMenuItem;
        private ToolStripMenuItem generateAFrameFromThisModuleToolStripMenuItem;
        private ToolStripMenuItem exportAsPNGsToolStripMenuItem;

        /// <summary>
        /// Starts at eTools.None, so no editing tool is active until one is chosen.
        /// </summary>
        private eTools m_eTool = eTools.None;
        /// <summary>
        /// Public and without an initializer, so it stays null until assigned. Any code that reads
        /// it must allow for that.
        /// </summary>
        public SpriteUI Sprite;
        /// <summary>
        /// Starts false, so mouse handling treats the form as not dragging until this flag is set.
        /// </summary>
        private Boolean bDragging = false;
        /// <summary>
        /// Both arrays are null until assigned. Nothing in these declarations ties their lengths or
        /// order together.
        /// </summary>
        private Object[] selectedObjects;
        private Object[] selectedObjectsValues;
        /// <summary>
        /// A GridItem is one entry in a PropertyGrid. Holding one lets code refer back to a
        /// specific row after the grid changes.
        /// </summary>
        private GridItem selectedGridItem;
        private DropLocation prevDropLocation;
        /// <summary>
        /// Null until assigned. Code that compares a new tree node with the previous one must
        /// handle that first null.
        /// </summary>
        private TreeNodeAdv prevNode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the call comes from the finalizer path, where managed
            // objects may already be finalized, so only the true case touches components. The null
            // check covers a container that was never created.
            if (disposing && (components != null))
            {
                // Disposing the container disposes every component added to it, such as timers and
                // image lists, in one call.
                components.Dispose();
            }
            // This runs whether or not the branch above ran, so the Form always releases its
            // window handle. When disposing is true, it also disposes the child controls in its
            // Controls collection. It runs after the container is disposed, so components are gone
            // before the form itself.
            base.Dispose(disposing);
        }
    }
}
