/*
 * Editor drawing surface that owns the view state: the client position of the world origin and the
 * zoom. Changing either one raises its event and invalidates the control. OnPaint clears the
 * surface and passes the Graphics to the custom Paint event. The wheel zooms in steps of 1.25
 * between 1/16 and 32, and adjusts the scroll so the point under the cursor stays put. A
 * middle-button drag pans by the mouse movement and shows its own cursor. The tool cursor stays
 * stored until the drag ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// Focusable, double-buffered drawing surface of the sprite editor.
    /// ScrollX/ScrollY are the client position of the world origin, Zoom its scale;
    /// the owner draws with them in the Paint event (client coordinates, identity transform).
    /// The mouse wheel zooms around the cursor, a middle-button drag pans.
    /// </summary>
    public class Canvas : Control
    {
        const float ZOOM_STEP = 1.25f;
        /// <summary>
        /// The zoom is clamped to these bounds only on wheel input. The Zoom setter accepts any
        /// value.
        /// </summary>
        const float ZOOM_MIN = 1.0f / 16;
        const float ZOOM_MAX = 32;

        int m_nScrollX = 0;
        int m_nScrollY = 0;
        float m_fZoom = 1;
        BorderStyle m_BorderStyle = BorderStyle.None;
        Cursor m_ToolCursor = Cursors.Default;
        bool m_bPanning = false;
        /// <summary>
        /// Mouse position at the last pan step, so each move scrolls by only the distance since the
        /// previous event.
        /// </summary>
        Point m_LastPanPos;

        public new event PaintEvent Paint;
        public event ScrollOffsetsChanged ScrollOffsetsChanged;
        public event ZoomChanged ZoomChanged;

        public Canvas()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public int ScrollX
        {
            get { return m_nScrollX; }
            set { SetScroll(value, m_nScrollY); }
        }

        public int ScrollY
        {
            get { return m_nScrollY; }
            set { SetScroll(m_nScrollX, value); }
        }

        public float Zoom
        {
            get { return m_fZoom; }
            set
            {
                if (m_fZoom != value)
                {
                    m_fZoom = value;
                    if (ZoomChanged != null)
                        ZoomChanged(this, m_fZoom);
                    Invalidate();
                }
            }
        }

        public BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                if (m_BorderStyle != value)
                {
                    m_BorderStyle = value;
                    // Recreates the window styles from CreateParams, so a change of border takes
                    // effect on a handle that already exists.
                    UpdateStyles();
                }
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_BORDER = 0x00800000;
                const int WS_EX_CLIENTEDGE = 0x00000200;
                CreateParams cp = base.CreateParams;
                // Both border bits are cleared first so that switching styles never leaves the old
                // border set.
                cp.ExStyle &= ~WS_EX_CLIENTEDGE;
                cp.Style &= ~WS_BORDER;
                if (m_BorderStyle == BorderStyle.Fixed3D)
                    cp.ExStyle |= WS_EX_CLIENTEDGE;
                else if (m_BorderStyle == BorderStyle.FixedSingle)
                    cp.Style |= WS_BORDER;
                return cp;
            }
        }

        /// <summary>
        /// Sets the cursor of the current tool; kept aside while a middle-button pan shows its own.
        /// </summary>
        public void SetCursor(Cursor c)
        {
            m_ToolCursor = c;
            // While a pan is in progress the closed-hand cursor stays. The new tool cursor is
            // applied when the middle button is released.
            if (!m_bPanning && Cursor != c)
                Cursor = c;
        }

        void SetScroll(int x, int y)
        {
            if (x != m_nScrollX || y != m_nScrollY)
            {
                m_nScrollX = x;
                m_nScrollY = y;
                if (ScrollOffsetsChanged != null)
                    ScrollOffsetsChanged(this, m_nScrollX, m_nScrollY);
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // everything is drawn in OnPaint
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // OnPaintBackground draws nothing, so the whole surface is cleared here. Handlers then
            // start from a blank surface in client coordinates.
            g.ResetTransform();
            g.Clear(BackColor);
            if (Paint != null)
                Paint(this, g);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // the arrow keys nudge the selection (ChildSprite.ProcessCmdKey): they must not move the focus away
            if (keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down)
                return true;
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // One notch gives zoom × 1.25 or ÷ 1.25, whatever the size of Delta. At the clamp
            // limit the value does not change, and nothing happens.
            float zoom = e.Delta > 0 ? m_fZoom * ZOOM_STEP : m_fZoom / ZOOM_STEP;
            zoom = Math.Max(ZOOM_MIN, Math.Min(ZOOM_MAX, zoom));
            if (zoom != m_fZoom)
            {
                // keep the world point under the cursor in place
                SetScroll((int)Math.Round(e.X - (e.X - m_nScrollX) * zoom / m_fZoom),
                    (int)Math.Round(e.Y - (e.Y - m_nScrollY) * zoom / m_fZoom));
                Zoom = zoom;
            }
            HandledMouseEventArgs he = e as HandledMouseEventArgs;
            if (he != null)
                he.Handled = true;
            base.OnMouseWheel(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                // Takes the focus so that keys go to the canvas during and after a pan.
                Focus();
                m_bPanning = true;
                m_LastPanPos = e.Location;
                Cursor = XCursors.PanHandClosed;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_bPanning)
            {
                SetScroll(m_nScrollX + e.X - m_LastPanPos.X, m_nScrollY + e.Y - m_LastPanPos.Y);
                m_LastPanPos = e.Location;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only releasing the middle button ends the pan. Other buttons released during a drag
            // leave it running.
            if (m_bPanning && e.Button == MouseButtons.Middle)
            {
                m_bPanning = false;
                Cursor = m_ToolCursor;
            }
            base.OnMouseUp(e);
        }
    }
}
