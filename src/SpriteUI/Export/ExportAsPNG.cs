/*
 * Dialog that saves each entity in EntityList as its own PNG in a chosen folder. Render gives a
 * module its image region, or a frame its links drawn at 1:1 within the frame's bounding box. It
 * returns null for any other entity, or for an empty one, and Export skips and does not count such
 * entities. File names are built from the entity's name and index, with invalid file-name
 * characters replaced. The dialog closes with OK only after an export that succeeds. Errors are
 * shown in a message box and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace GameWizard.SpriteUI.Export
{
    /// <summary>
    /// Writes one PNG file per selected module or frame.
    /// </summary>
    public class ExportAsPNG : Form
    {
        private TextBox tbFolder = new TextBox();
        private Button btnBrowse = new Button();
        private Button btnExport = new Button();
        private Button btnCancel = new Button();
        private FolderBrowserDialog fbdFolder = new FolderBrowserDialog();

        /// <summary>
        /// The entities to export (the tree selection: modules or frames).
        /// </summary>
        public List<EntityUI> EntityList { get; set; }

        public ExportAsPNG()
        {
            Text = "Export as PNGs";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 72);

            Label lblFolder = new Label();
            lblFolder.Text = "Folder:";
            lblFolder.AutoSize = true;
            lblFolder.Location = new Point(8, 12);
            tbFolder.SetBounds(56, 9, 296, 20);
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(358, 8, 34, 22);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnExport.Text = "Export";
            btnExport.SetBounds(236, 40, 75, 23);
            btnExport.Click += new EventHandler(btnExport_Click);
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(317, 40, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnExport;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblFolder, tbFolder, btnBrowse, btnExport, btnCancel });
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The browser starts at the folder already typed, if any.
            fbdFolder.SelectedPath = tbFolder.Text;
            if (fbdFolder.ShowDialog(this) == DialogResult.OK)
            {
                tbFolder.Text = fbdFolder.SelectedPath;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // An empty folder opens the browser. If it is still empty afterwards, the dialog stays
            // open without exporting.
            if (tbFolder.Text == "")
            {
                btnBrowse_Click(sender, e);
                if (tbFolder.Text == "")
                    return;
            }
            try
            {
                int count = Export(tbFolder.Text);
                MessageBox.Show(this, count + " PNG file(s) written to " + tbFolder.Text, Text, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK);
                return;
            }
            // Reached only after a successful export. Setting DialogResult closes the modal dialog
            // with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes a PNG for each module or frame of EntityList into the folder, named Name_Index.png.
        /// </summary>
        /// <returns>The number of files written.</returns>
        public int Export(string folder)
        {
            // Creates the folder and any missing parents. It does nothing when the folder already
            // exists.
            Directory.CreateDirectory(folder);
            int count = 0;
            // Walks a copy of the list, so it does not depend on EntityList staying the same
            // during the loop.
            foreach (EntityUI entity in new List<EntityUI>(EntityList))
            {
                Bitmap bmp = Render(entity);
                if (bmp == null)
                    continue;
                // For example, name "walk/1" with index 3 becomes "walk_1_3.png", because '/' is
                // not a valid file-name character.
                string name = entity.Name + "_" + entity.Index;
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }
                using (bmp)
                    bmp.Save(Path.Combine(folder, name + ".png"), ImageFormat.Png);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Draws a module (its region of its image) or a frame (its module links, without selection marks) at 1:1.
        /// </summary>
        /// <returns>The picture, or null for other entities and empty ones.</returns>
        public static Bitmap Render(EntityUI entity)
        {
            ModuleUI module = entity as ModuleUI;
            if (module != null)
            {
                SpriteImageUI simg = module.SpriteUI.SpriteImages.GetImage(module.ImageId);
                // Reads from the image's OriginalImage. A missing image, or a region with zero or
                // negative width or height, gives no picture.
                Image img = simg != null ? simg.OriginalImage : null;
                if (img == null || module.Width <= 0 || module.Height <= 0)
                    return null;
                Bitmap bmp = new Bitmap(module.Width, module.Height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // Nearest-neighbour sampling with half-pixel offset copies source pixels one
                    // to one, with no smoothing or edge shift. SourceCopy writes the source alpha
                    // directly instead of blending it over the transparent bitmap.
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.CompositingMode = CompositingMode.SourceCopy;
                    g.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), module.Region, GraphicsUnit.Pixel);
                }
                return bmp;
            }

            FrameUI frame = entity as FrameUI;
            if (frame != null)
            {
                RectangleF bbox = frame.GetBBox();
                if (bbox.Width <= 0 || bbox.Height <= 0)
                    return null;
                // Fractional bounds are rounded up, so a 10.5 × 4.2 box gives an 11 × 5 bitmap.
                Bitmap bmp = new Bitmap((int)Math.Ceiling(bbox.Width), (int)Math.Ceiling(bbox.Height), PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    // a destination the size of the source draws the links 1:1, offset by the bbox corner
                    frame.DrawInRectangle(g, bbox, new RectangleF(0, 0, bbox.Width, bbox.Height));
                }
                return bmp;
            }
            return null;
        }
    }
}
