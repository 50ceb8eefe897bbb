/*
 * A sprite editor window: it lays out its toolbars, builds a SpriteUI on load and then routes
 * canvas painting and mouse movement through it. Painting fills an optional background, draws the
 * sprite, previews rotation arcs for the selection, and then overlays the minor grid, the major
 * grid and the axes. Mouse movement updates the status bar, and during a left drag it pans, moves,
 * resizes or rotates the selection according to m_eTool. The Sprite instance, optionsParams and
 * the current tool are shared by every handler. Sprite is created in ChildSprite_Load, so no
 * handler that uses it can run usefully before the form has loaded.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using GameWizard.Utils;
using GameWizard.SpriteUI.Options;
using GameWizard.SpriteModel;
using GameWizard.Properties;
using GameWizard.UndoRedo;
using System.Linq;
using System.Linq.Expressions;
using GameWizard.SpriteUI.Export;

namespace GameWizard.SpriteUI
{
    public partial class ChildSprite : Form
    {
        #region Data Members

        /// <summary>
        /// View settings read once in ChildSprite_Load and consulted on every paint: offsets, zoom,
        /// grid and axes flags and styles, icon size, and the background brush. Zoom is written
        /// back whenever it changes.
        /// </summary>
        public OptionPatameters optionsParams = new OptionPatameters();
        /// <summary>
        /// Undo/redo manager kept apart from Sprite.urManager. Its StateChanged event is wired to
        /// NavigatorStateChanged, while the sprite's manager drives UndoRedoStateChanged.
        /// </summary>
        UndoRedoManager urNavigateManager = new UndoRedoManager();
        ExportAsPNG export = new ExportAsPNG();
        /// <summary>
        /// Point.Empty means no previous drag position is known. The pan branch scrolls only when a
        /// previous position exists, then moves it to the current location so that each step
        /// scrolls by the incremental delta alone.
        /// </summary>
        private Point lastMousePos = Point.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// The top panel is cleared and the four toolbars are joined into rows 0 and 1 as a default
        /// layout. LoadSettings runs after the joins, so a layout saved under the same key by
        /// ChildSprite_FormClosing takes precedence over these defaults.
        /// </summary>
        public ChildSprite()
        {
            InitializeComponent();
            toolStripContainer.TopToolStripPanel.Controls.Clear();
            toolStripContainer.TopToolStripPanel.Join(this.tsModuleWands, 0);
            toolStripContainer.TopToolStripPanel.Join(this.tsSprite, 0);
            toolStripContainer.TopToolStripPanel.Join(this.tsAnim, 1);
            toolStripContainer.TopToolStripPanel.Join(this.tsUndoRedo, 1);
            ToolStripManager.LoadSettings(this, "GameWizzardToolbars");
        }
        #endregion

        #region Events

        /// <summary>
        /// Creates the SpriteUI over the back-buffer picture box, the tree and the right-hand
        /// panel. Every later use of Sprite depends on this having run.
        /// </summary>
        private void ChildSprite_Load(object sender, EventArgs e)
        {
            Sprite = new SpriteUI(this, pictureBoxBackBuffer, this.treeSpriteAdv, scMainRight.Panel2);
            Sprite.CreateNodes();
            // Both handlers are subscribed before they are called by hand further down, so later
            // changes and the initial sync go through the same code.
            Sprite.urManager.StateChanged += UndoRedoStateChanged;
            urNavigateManager.StateChanged += NavigatorStateChanged;
            InitializeOptionsButton();
            ActivateItemButtons(eTreeRootType.None);
            propertyGrid.SelectedObject = null;
            // The saved offsets and zoom go to both the SpriteUI and the picture box, so the first
            // paint and the box's scroll state start out matching.
            Sprite.ox = optionsParams.OffsetX;
            Sprite.oy = optionsParams.OffsetY;
            Sprite.Zoom = optionsParams.Zoom;
            pictureBoxBackBuffer.ScrollX = optionsParams.OffsetX;
            pictureBoxBackBuffer.ScrollY = optionsParams.OffsetY;
            pictureBoxBackBuffer.Zoom = optionsParams.Zoom;
            tsbViewAxes.Checked = optionsParams.AxesVisible;
            tsbViewBackground.Checked = optionsParams.EnabledBackground;
            tsbViewMajorGrid.Checked = optionsParams.MajorGridVisible;
            tsbViewMinorGrid.Checked = optionsParams.MinorGridVisible;
            tsbShowItemCenter.Checked = optionsParams.CenterVisible;
            // The starting tool state is select/move/scale checked and rotate unchecked.
            this.selectMoveScaletoolStripButton.CheckState = CheckState.Checked;
            this.rotatetoolStripButton.CheckState = CheckState.Unchecked;
            this.SetImageListSize(optionsParams.IconSize);
            // Runs both state handlers once, so the controls they update reflect the managers'
            // current state without waiting for a first change event.
            UndoRedoStateChanged();
            NavigatorStateChanged();
            toolStripContainer.Hide();
            // Reparenting to the form makes the centring below relative to the whole form. For
            // example, a form 800 wide and a bar 200 wide give Left = (800 - 200) / 2 = 300.
            loadingProgressBar1.Parent = this;
            loadingProgressBar1.Left = (this.Width - loadingProgressBar1.Width) / 2;
            loadingProgressBar1.Top = (this.Height - loadingProgressBar1.Height) / 2;
            // Tree rows use the same size as the image list size set above.
            treeSpriteAdv.RowHeight = optionsParams.IconSize;
        }

        /// <summary>
        /// Re-centres the loading bar only while it is shown. BringToFront keeps it above sibling
        /// controls after the resize, and Refresh repaints at once instead of waiting for the next
        /// paint message.
        /// </summary>
        private void ChildSprite_SizeChanged(object sender, EventArgs e)
        {
            if (loadingProgressBar1.Visible)
            {
                loadingProgressBar1.BringToFront();
                loadingProgressBar1.Left = (this.Width - loadingProgressBar1.Width) / 2;
                loadingProgressBar1.Top = (this.Height - loadingProgressBar1.Height) / 2;
                this.Refresh();
            }
        }

        /// <summary>
        /// The icon maker is stopped before the form goes away. The toolbar layout is saved under
        /// the key that the constructor loads, so the next window opens with the same arrangement.
        /// </summary>
        private void ChildSprite_FormClosing(object sender, FormClosingEventArgs e)
        {
            Sprite.iconMaker.Stop();
            ToolStripManager.SaveSettings(this, "GameWizzardToolbars");
        }

        /// <summary>
        /// The menu choice is mirrored by checking the matching toolbar button; the rotate menu
        /// item below does the same for the rotate button.
        /// </summary>
        private void tsmiSelectMoveScale_Click(object sender, EventArgs e)
        {
            this.selectMoveScaletoolStripButton.Checked = true;
        }

        private void tsmiRotate_Click(object sender, EventArgs e)
        {
            this.rotatetoolStripButton.Checked = true;
        }

        /// <summary>
        /// One special case: a request to go back to None while panning, with the rotate button
        /// still checked, restores Rotate instead. A pan started from rotate mode therefore returns
        /// to rotating when it ends. For example, with m_eTool = Pan, rotate checked and tool =
        /// None, the result is Rotate. Every other request is stored as given.
        /// </summary>
        private void ChangeEditTool(eTools tool)
        {
            if (m_eTool == eTools.Pan && this.rotatetoolStripButton.Checked == true && tool == eTools.None)
            {
                m_eTool = eTools.Rotate;
                return;
            }
            m_eTool = tool;
        }

        /// <summary>
        /// A cancelled dialog or an empty selection changes nothing. Each chosen file is added in
        /// dialog order, and the buttons and canvas are updated once after all of them.
        /// </summary>
        private void tsbAddImage_Click(object sender, EventArgs e)
        {
            DialogResult result = ofdLoadImage.ShowDialog(this);
            if (result != DialogResult.OK || ofdLoadImage.FileNames.Length <= 0) return;
            foreach (String filename in ofdLoadImage.FileNames)
            {
                Sprite.AddImage(filename);
            }
            ActivateItemButtons(Sprite.GetSelectedEntityType());
            pictureBoxBackBuffer.Refresh();
        }
        /// <summary>
        /// Once the sprite exists, an odd panel height is cut by one pixel so the height stays
        /// even. For example, a height of 301 becomes 300. Left, top and width are passed back
        /// unchanged.
        /// </summary>
        private void splitContainerUp_Panel2_Resize(object sender, System.EventArgs e)
        {
            if (Sprite != null && scMainRight.Panel2.Height % 2 == 1)
            {
                scMainRight.Panel2.SetBounds(scMainRight.Panel2.Left, scMainRight.Panel2.Top,
                    scMainRight.Panel2.Right - scMainRight.Panel2.Left, scMainRight.Panel2.Bottom - scMainRight.Panel2.Top - 1);
            }
        }
        /// <summary>
        /// The user must confirm, because removing an image also removes its modules. If
        /// RemoveCurrentImage reports failure, the buttons and canvas are left as they are.
        /// </summary>
        private void deleteImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete selected image?\n This action will automatically delete all modules!", "Confirm Delete", MessageBoxButtons.YesNo);
            if (result != DialogResult.Yes)
                return;
            if (!Sprite.RemoveCurrentImage())
            {
                return;
            }
            ActivateItemButtons(Sprite.GetSelectedEntityType());
            CheckButtons();
            pictureBoxBackBuffer.Refresh();
        }
        /// <summary>
        /// The move and the link update sit inside one undo action, so a single undo reverts both.
        /// The link and the target index are read before MoveImage, so they refer to the position
        /// before the move. For example, selected index 3 gives MoveImage(-1, 3) and MoveItem(2).
        /// </summary>
        private void moveLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Sprite.urManager.BeginAction("Move Image Left");
            EntityUI link = Sprite.SelectedImage;
            int oldIndex = Sprite.SelectedImageIndex - 1;
            Sprite.MoveImage(-1, Sprite.SelectedImageIndex);
            link.MoveItem(oldIndex);
            Sprite.urManager.EndAction();
            // Button availability is re-evaluated after the action is closed, then the canvas and
            // the thumbnail strip are repainted separately.
            CanMoveImage();
            pictureBoxBackBuffer.Refresh();
            Sprite.SpriteImages.ThumbsControl.Refresh();
        }

        /// <summary>
        /// Mirrors the left move inside its own undo action. The index passed to MoveItem is two
        /// past the current selection, so a selected index of 3 gives MoveImage(1, 3) and
        /// MoveItem(5).
        /// </summary>
        private void moveRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Sprite.urManager.BeginAction("Move Image Right");
            EntityUI link = Sprite.SelectedImage;
            int oldIndex = Sprite.SelectedImageIndex + 1 + 1;
            Sprite.MoveImage(1, Sprite.SelectedImageIndex);
            link.MoveItem(oldIndex);
            Sprite.urManager.EndAction();
            CanMoveImage();
            pictureBoxBackBuffer.Refresh();
            Sprite.SpriteImages.ThumbsControl.Refresh();
        }

        #region CanvasWindow Events
        /// <summary>
        /// one is the size of a single screen pixel in sprite units. A grid whose step is at most
        /// two screen pixels is skipped, to avoid a solid smear. For example, at zoom 0.25, one =
        /// 4, so a step of 8 is skipped and a step of 10 is drawn.
        /// </summary>
        private void DrawGrid(Graphics g, int gs, Color gc, System.Drawing.Drawing2D.DashStyle style)
        {
            float one = 1.0f / Sprite.Zoom;
            if (gs <= 2 * one) return;
            Pen pen = new Pen(gc, 1);
            pen.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
            pen.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
            pen.DashStyle = style;
            // After the sprite transforms are applied, VisibleClipBounds is expressed in sprite
            // space, so the loops below cover only the visible area. The transforms are reverted
            // at the end so the caller's Graphics is left as it was.
            Sprite.ApplyTransforms(ref g, eTransforms.All);
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
            RectangleF clipRect = g.VisibleClipBounds;
            // Draw up
            int offsetUp = (int)Math.Floor(clipRect.Top / gs) * gs;
            for (float yu = offsetUp; yu <= clipRect.Bottom; yu += gs)
            {
                GraphicUtils.DrawLine(g, pen, clipRect.Left, yu, clipRect.Right, yu, 1);
            }
            // Draw left
            int offsetLeft = (int)Math.Floor(clipRect.Left / gs) * gs;
            for (float xl = offsetLeft; xl <= clipRect.Right; xl += gs)
            {
                GraphicUtils.DrawLine(g, pen, xl, clipRect.Top, xl, clipRect.Bottom, 1);
            }
            pen.Dispose();
            Sprite.RevertTransforms(ref g, eTransforms.All);
        }

        /// <summary>
        /// Draws the two axis lines through the sprite-space origin across the visible area and
        /// labels the origin; 0 + "," + 0 produces the text "0,0". The pen takes its colour and
        /// dash style from the options.
        /// </summary>
        private void DrawAxes(Graphics g)
        {
            Pen gp = new Pen(optionsParams.AxesColor, 1);
            gp.DashStyle = optionsParams.AxesDashStyle;
            gp.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
            gp.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
            Sprite.ApplyTransforms(ref g, eTransforms.All);
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
            RectangleF clipRect = g.VisibleClipBounds;
            GraphicUtils.DrawLine(g, gp, clipRect.Left, 0, clipRect.Right, 0, 1);
            GraphicUtils.DrawLine(g, gp, 0, clipRect.Top, 0, clipRect.Bottom, 1);
            GraphicUtils.DrawString(g, 0 + "," + 0, Brushes.Black, 0, 0, Sprite.StringFormat);
            gp.Dispose();
            Sprite.RevertTransforms(ref g, eTransforms.All);
        }

        /// <summary>
        /// Drawing order: background, then the sprite, rotation previews, minor grid, major grid
        /// and axes. Each later layer is drawn over the earlier ones, so the grids and axes always
        /// sit on top of the sprite.
        /// </summary>
        private void pictureBoxBackBuffer_Paint(object sender, Graphics g)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            if (optionsParams.EnabledBackground)
            {
                // The background is filled before any transform is reset. RenderingOrigin sets
                // where hatch patterns start, and the brush matching BrushType fills
                // PaintableAreaSize. A brush type without a case leaves the background unfilled.
                g.RenderingOrigin = optionsParams.renderingPos;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                switch (optionsParams.BrushType)
                {
                    case eBrushesType.Solid:
                        {
                            g.FillRectangle(optionsParams.solidBrush, optionsParams.PaintableAreaSize);
                            break;
                        }
                    case eBrushesType.LinearGradient:
                        {
                            g.FillRectangle(optionsParams.linearGradientBrush, optionsParams.PaintableAreaSize);
                            break;
                        }
                    case eBrushesType.Hatch:
                        {
                            g.FillRectangle(optionsParams.hatchBrush, optionsParams.PaintableAreaSize);
                            break;
                        }
                    case eBrushesType.Texture:
                        {
                            g.FillRectangle(optionsParams.textureBrush, optionsParams.PaintableAreaSize);
                            break;
                        }
                }
            }
            // The transform is cleared so that Sprite.Paint starts from identity whatever the
            // background step left behind.
            g.ResetTransform();
            try
            {
                Sprite.Paint(g, type);
            }
            catch (Exception ex)
            {
                Debug.DebugTrace.Log(ex.Message);
                Debug.DebugTrace.Log(ex.StackTrace);
            }

            // Paint has no mouse arguments, so the pointer is read from the global cursor position
            // and converted to client coordinates.
            Point mousePos = pictureBoxBackBuffer.PointToClient(Control.MousePosition);
            if (m_eTool == eTools.Rotate)
            {
                // ModifierKeys is compared with ==, so Ctrl+Shift matches neither branch and falls
                // through to the plain case. With Ctrl alone, every selected item previews the
                // same absolute angle. That angle is the pointer's angle around the primary item's
                // origin, measured without rotation.
                if (Control.ModifierKeys == Keys.Control)
                {
                    Point startPoint = Sprite.selectedItem.ScreenPointToLocalSpace(ref mousePos, eTransforms.NoRotate);
                    int distance = (int)MathUtils.Distance(startPoint);
                    float angle = (float)MathUtils.AngleX(startPoint.X, startPoint.Y, 0.0f, 0.0f);
                    foreach (EntityUI it in Sprite.selectedItems)
                    {
                        it.DrawRotationArc(g, distance, angle);
                    }
                }
                else if (Control.ModifierKeys == Keys.Shift)
                {
                    // With Shift, angle becomes the primary item's Angle minus the pointer angle,
                    // and each item previews its own Angle minus that value, which is its own
                    // angle shifted by (pointer minus primary). For example, primary 30, pointer
                    // 50 and another item at 10 give angle -20, so the previews are 50 and 30,
                    // keeping their 20-degree gap.
                    Point startPoint = Sprite.selectedItem.ScreenPointToLocalSpace(ref mousePos, eTransforms.NoRotate);
                    int distance = (int)MathUtils.Distance(startPoint);
                    float angle = (float)MathUtils.AngleX(startPoint.X, startPoint.Y, 0.0f, 0.0f);
                    if (type == eTreeRootType.ModuleLink)
                    {
                        angle = (Sprite.selectedItem as ModuleLinkUI).Angle - angle;
                    }
                    else if (type == eTreeRootType.FrameLink)
                    {
                        angle = (Sprite.selectedItem as FrameLinkUI).Angle - angle;
                    }
                    foreach (EntityUI it in Sprite.selectedItems)
                    {
                        if (type == eTreeRootType.ModuleLink)
                        {
                            it.DrawRotationArc(g, distance, (it as ModuleLinkUI).Angle - angle);
                        }
                        else if (type == eTreeRootType.FrameLink)
                        {
                            it.DrawRotationArc(g, distance, (it as FrameLinkUI).Angle - angle);
                        }
                    }
                }
                else
                {
                    // With no modifier, each selected item draws its arc toward the pointer
                    // itself.
                    foreach (EntityUI it in Sprite.selectedItems)
                    {
                        it.DrawRotationArc(g, ref mousePos);
                    }
                }
            }
            if (optionsParams.MinorGridVisible)
                DrawGrid(g, optionsParams.MinorGridStep, optionsParams.MinorGridColor, optionsParams.MinorDashStyle);
            if (optionsParams.MajorGridVisible)
                DrawGrid(g, optionsParams.MajorGridStep, optionsParams.MajorGridColor, optionsParams.MajorDashStyle);

            if (optionsParams.AxesVisible)
                DrawAxes(g);
        }

        /// <summary>
        /// Copies the picture box's new scroll offsets into the SpriteUI, the same pairing made in
        /// ChildSprite_Load.
        /// </summary>
        private void pictureBoxBackBuffer_ScrollOffsetsChanged(object o, int x, int y)
        {
            Sprite.ox = x;
            Sprite.oy = y;
        }

        /// <summary>
        /// The label shows the zoom as a rounded percentage; for example, 0.333 shows "Zoom: 33%".
        /// The value is also recorded in optionsParams, and the canvas is repainted at once.
        /// </summary>
        private void pictureBoxBackBuffer_ZoomChanged(object o, float zoom)
        {
            Sprite.Zoom = zoom;
            toolStripStatusLabelZoom.Text = "Zoom: " + Math.Round(Sprite.Zoom * 100) + "%";
            optionsParams.Zoom = Sprite.Zoom;
            pictureBoxBackBuffer.Refresh();
        }

        /// <summary>
        /// The rotate tool always shows the rotate cursor. Otherwise the selected entity type
        /// decides. For a single module, the wand cursor is used when the wand is on, otherwise
        /// whatever handle cursor Modules reports. For module collections and images, only the wand
        /// cursor applies. For links and frames, the first selected item reporting a non-default
        /// cursor wins. Types not listed end with Cursors.Default, the value set at the start.
        /// </summary>
        public void SetPictureBoxCursorByScreenLocation(Point ScreenPos)
        {
            Cursor cursor = Cursors.Default;
            if (m_eTool == eTools.Rotate)
            {
                cursor = XCursors.Rotate;
            }
            else
            {
                eTreeRootType edit = Sprite.GetSelectedEntityType();
                switch (edit)
                {
                    case eTreeRootType.Module:
                        {
                            if (tsbWand.Checked)
                            {
                                cursor = XCursors.Wand;
                            }
                            else
                            {
                                Cursor cUpdated = Sprite.Modules.GetCursor(ref ScreenPos);
                                if (cUpdated != Cursors.Default)
                                    cursor = cUpdated;
                            }
                        }
                        break;
                    case eTreeRootType.Modules:
                    case eTreeRootType.Image:
                    case eTreeRootType.Images:
                        {
                            if (tsbWand.Checked)
                            {
                                cursor = XCursors.Wand;
                            }
                        }
                        break;
                    case eTreeRootType.ModuleLink:
                    case eTreeRootType.Frame:
                    case eTreeRootType.FrameLink:
                        {
                            foreach (EntityUI it in Sprite.selectedItems)
                            {
                                Cursor cUpdated = it.GetCursor(ref ScreenPos);
                                if (cUpdated != Cursors.Default)
                                {
                                    cursor = cUpdated;
                                    break;
                                }
                            }
                        }
                        break;
                    default:
                        // keep the current
                        break;
                }
            }
            SetPictureBoxCursor(cursor);
        }

        public void SetPictureBoxCursor(Cursor cursor)
        {
            pictureBoxBackBuffer.SetCursor(cursor);
        }

        /// <summary>
        /// The status bar always shows both the sprite-space point and the raw client point. The
        /// rest depends on the button: a left drag edits or pans according to m_eTool, and hovering
        /// with no button updates cursors and readouts.
        /// </summary>
        private void pictureBoxBackBuffer_MouseMove(object sender, MouseEventArgs e)
        {
            Point screenPoint = e.Location;
            Point localPoint = Sprite.ScreenPointToLocalSpace(ref screenPoint, eTransforms.All);

            toolStripStatusLabelX.Text = "X: " + localPoint.X;
            toolStripStatusLabelY.Text = "Y: " + localPoint.Y;
            toolStripStatusLabelScreenX.Text = "ScreenX: " + screenPoint.X;
            toolStripStatusLabelScreenY.Text = "ScreenY: " + screenPoint.Y;


            switch (e.Button)
            {
                case MouseButtons.Left:
                    // The scroll grows by the pointer delta since the last step. For example,
                    // moving from x = 100 to x = 112 adds 12 to ScrollX.
                    if (m_eTool == eTools.Pan)
                    {
                        if (lastMousePos != Point.Empty)
                        {
                            pictureBoxBackBuffer.ScrollX += e.X - lastMousePos.X;
                            pictureBoxBackBuffer.ScrollY += e.Y - lastMousePos.Y;
                            lastMousePos = e.Location;
                            pictureBoxBackBuffer.Refresh();
                        }
                    }
                    else if (m_eTool == eTools.Move)
                    {
                        // Each case casts every selected item in its foreach, so it relies on the
                        // selection holding only that entity type. The property grid is refreshed
                        // so it shows the new positions during the drag.
                        eTreeRootType type = Sprite.GetSelectedEntityType();
                        switch (type)
                        {
                            case eTreeRootType.Module:
                                foreach (ModuleUI it in Sprite.selectedItems)
                                {
                                    it.Move(ref screenPoint);
                                }
                                break;
                            case eTreeRootType.ModuleLink:
                                foreach (ModuleLinkUI it in Sprite.selectedItems)
                                {
                                    it.Move(ref screenPoint);
                                }
                                break;
                            case eTreeRootType.Frame:
                                foreach (FrameUI it in Sprite.selectedItems)
                                {
                                    it.Move(ref screenPoint);
                                }
                                break;
                            case eTreeRootType.FrameLink:
                                foreach (FrameLinkUI it in Sprite.selectedItems)
                                {
                                    it.Move(ref screenPoint);
                                }
                                break;
                        }
                        pictureBoxBackBuffer.Refresh();
                        propertyGrid.Refresh();
                    }
                    else if (m_eTool == eTools.Resize)
                    {
                        // For modules, the Modules collection is scaled as one unit, while links
                        // are scaled one by one. The cursor is then re-evaluated because the
                        // handle under the pointer may have changed.
                        eTreeRootType type = Sprite.GetSelectedEntityType();
                        switch (type)
                        {
                            case eTreeRootType.Modules:
                            case eTreeRootType.Module:
                                Sprite.Modules.Scale(ref screenPoint);
                                break;
                            case eTreeRootType.ModuleLink:
                                foreach (ModuleLinkUI it in Sprite.selectedItems)
                                {
                                    it.Scale(ref screenPoint);
                                }
                                break;
                            case eTreeRootType.FrameLink:
                                foreach (FrameLinkUI it in Sprite.selectedItems)
                                {
                                    it.Scale(ref screenPoint);
                                }
                            break;
                        }
                        SetPictureBoxCursorByScreenLocation(e.Location);
                        pictureBoxBackBuffer.Refresh();
                    }
                    else if (m_eTool == eTools.Rotate)
                    {
                        // Only module links and frame links can be rotated. The three modifier
                        // cases mirror the previews in pictureBoxBackBuffer_Paint, except that the
                        // Shift case takes its type from the primary item's EntityType. Any other
                        // selection turns the drag into a pan with the closed-hand cursor.
                        eTreeRootType type = Sprite.GetSelectedEntityType();
                        switch (type)
                        {
                            case eTreeRootType.ModuleLink:
                            case eTreeRootType.FrameLink:
                                {
                                    if (Control.ModifierKeys == Keys.Control)
                                    {
                                        Point startPoint = Sprite.selectedItem.ScreenPointToLocalSpace(ref screenPoint, eTransforms.NoRotate);
                                        double distance = MathUtils.Distance(startPoint);
                                        float angle = (float)MathUtils.AngleX(startPoint.X, startPoint.Y, 0.0f, 0.0f);
                                        foreach (EntityUI it in Sprite.selectedItems)
                                        {
                                            it.Rotate(angle);
                                        }
                                    }
                                    else if (Control.ModifierKeys == Keys.Shift)
                                    {
                                        Point startPoint = Sprite.selectedItem.ScreenPointToLocalSpace(ref screenPoint, eTransforms.NoRotate);
                                        double distance = MathUtils.Distance(startPoint);
                                        float angle = (float)MathUtils.AngleX(startPoint.X, startPoint.Y, 0.0f, 0.0f);
                                        eTreeRootType entityType = Sprite.selectedItem.EntityType;
                                        if (entityType == eTreeRootType.ModuleLink)
                                        {
                                            angle = (Sprite.selectedItem as ModuleLinkUI).Angle - angle;
                                        }
                                        else if (entityType == eTreeRootType.FrameLink)
                                        {
                                            angle = (Sprite.selectedItem as FrameLinkUI).Angle - angle;
                                        }
                                        foreach (EntityUI it in Sprite.selectedItems)
                                        {
                                            if (entityType == eTreeRootType.ModuleLink)
                                            {
                                                it.Rotate((it as ModuleLinkUI).Angle - angle);
                                            }
                                            else if (entityType == eTreeRootType.FrameLink)
                                            {
                                                it.Rotate((it as FrameLinkUI).Angle - angle);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (EntityUI it in Sprite.selectedItems)
                                        {
                                            it.Rotate(ref screenPoint);
                                        }
                                    }
                                    pictureBoxBackBuffer.Refresh();
                                    propertyGrid.Refresh();
                                    break;
                                }
                            default:
                                {
                                    SetPictureBoxCursor(XCursors.PanHandClosed);
                                    ChangeEditTool(eTools.Pan);
                                }
                                break;
                        }
                    }
                    else if (m_eTool == eTools.None)
                    {
                        if (m_eTool == eTools.None)
                        {
                            SetPictureBoxCursor(XCursors.PanHandClosed);
                            ChangeEditTool(eTools.Pan);
                        }
                    }
                    // Set for every left-button move, whichever tool branch ran.
                    bDragging = true;
                    break;
                // Hover handling. With no tool, the cursor follows what lies under the pointer.
                // With the rotate tool on a link selection, the canvas is repainted so the arc
                // preview follows the pointer. Any other selection under the rotate tool switches
                // to panning.
                case MouseButtons.None:
                    {
                        switch (m_eTool)
                        {
                            case eTools.None:
                                {
                                    SetPictureBoxCursorByScreenLocation(e.Location);
                                }
                                break;
                            case eTools.Rotate:
                                {
                                    eTreeRootType type = Sprite.GetSelectedEntityType();
                                    switch (type)
                                    {
                                        case eTreeRootType.ModuleLink:
                                        case eTreeRootType.FrameLink:
                                            {
                                                pictureBoxBackBuffer.Refresh();
                                                break;
                                            }
                                        default:
                                            {
                                                SetPictureBoxCursor(XCursors.PanHandClosed);
                                                ChangeEditTool(eTools.Pan);
                                            }
                                            break;
                                    }
                                    break;
                                }
                        }
                        // Status readouts depend on the selected type. Each readout falls back to
                        // 0 for width and height when nothing is under the pointer.
                        eTreeRootType type1 = Sprite.GetSelectedEntityType();
                        switch (type1)
                        {
                            case eTreeRootType.Image:
                            case eTreeRootType.Images:
                                // Shows the pixel colour under the pointer as eight hex digits in
                                // ARGB order. For example, opaque red shows 0xFFFF0000. The
                                // sprite-space point is passed straight to GetPixel as image
                                // coordinates, and the check requires a selected image that the
                                // pointer hits.
                                if (Sprite.SelectedImageIndex >= 0 && Sprite.SelectedImage.HitTest(ref screenPoint) != null)
                                {
                                        Bitmap bitmap = Sprite.SelectedImage.Image as Bitmap;
                                        toolStripStatusLabelColor.Text = "0x" + (bitmap.GetPixel(localPoint.X, localPoint.Y)).ToArgb().ToString("X8");
                                }
                                break;
                            case eTreeRootType.Modules:
                            case eTreeRootType.Module:
                                {
                                    if (Sprite.SelectedImageIndex >= 0 && Sprite.SelectedImage.HitTest(ref screenPoint) != null)
                                    {
                                        Bitmap bitmap = Sprite.SelectedImage.Image as Bitmap;
                                        toolStripStatusLabelColor.Text = "0x" + (bitmap.GetPixel(localPoint.X, localPoint.Y)).ToArgb().ToString("X8");
                                    }
                                    // Besides the pixel colour, shows the size of the ModuleUI
                                    // returned by InEmptyArea for the pointer position and
                                    // selected image.
                                    EntityUI ee = Sprite.Modules.InEmptyArea(ref screenPoint, Sprite.SelectedImageIndex);
                                    if (ee != null)
                                    {
                                        toolStripStatusLabelW.Text = "W: " + (ee as ModuleUI).Width;
                                        toolStripStatusLabelH.Text = "H: " + (ee as ModuleUI).Height;
                                    }
                                    else
                                    {
                                        toolStripStatusLabelW.Text = "W: " + 0;
                                        toolStripStatusLabelH.Text = "H: " + 0;
                                    }
                                }
                                break;
                            case eTreeRootType.ModuleLink:
                                {
                                    // The size is reset to 0 first, then replaced by the size of
                                    // the first selected link the pointer hits. The loop stops at
                                    // that link.
                                    toolStripStatusLabelW.Text = "W: " + 0;
                                    toolStripStatusLabelH.Text = "H: " + 0;
                                    foreach (EntityUI link in Sprite.selectedItems)
                                    {
                                        if ((link.HitTest(ref screenPoint) != null))
                                        {
                                            if (link != null)
                                            {
                                                toolStripStatusLabelW.Text = "W: " + (link as ModuleLinkUI).Width;
                                                toolStripStatusLabelH.Text = "H: " + (link as ModuleLinkUI).Height;
                                                break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case eTreeRootType.Frame:
                                {
                                    // Shows the size of the child module link of the selected
                                    // frame that lies under the pointer. The direct cast expects
                                    // the hit child to be a ModuleLinkUI.
                                    ModuleLinkUI ml = (ModuleLinkUI)Sprite.selectedItem.HitTestChildren(ref screenPoint);
                                    if (ml != null)
                                    {
                                        toolStripStatusLabelW.Text = "W: " + ml.Width;
                                        toolStripStatusLabelH.Text = "H: " + ml.Height;
                                    }
                                    else
                                    {
                                        toolStripStatusLabelW.Text = "W: " + 0;
                                        toolStripStatusLabelH.Text = "H: " + 0;
                                    }                                    
                                }
                                break;
                            case eTreeRootType.FrameLink:
                                {
                                    // For a frame link, the size shown is the size of the frame it
                                    // refers to, not of the link itself.
                                    EntityUI link = Sprite.selectedItem.HitTest(ref screenPoint);
                                    if (link != null)
                                    {
                                        toolStripStatusLabelW.Text = "W: " + (link as FrameLinkUI).m_FrameUI.Width;
                                        toolStripStatusLabelH.Text = "H: " + (link as FrameLinkUI).m_FrameUI.Height;
                                    }
                                    else
                                    {
                                        toolStripStatusLabelW.Text = "W: " + 0;
                                        toolStripStatusLabelH.Text = "H: " + 0;
                                    }                                    
                                }
                                break;
                        }
                    }
                    break;
            }
        }
        #endregion

        #endregion

    }
}
