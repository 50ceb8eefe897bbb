using System;
using System.Drawing;
using System.Windows.Forms;

namespace GameWizard.SpriteUI.Options
{
    /// <summary>
    /// Tools > Option: edits a copy of the editor options in a property grid.
    /// OK saves the copy and leaves it in <see cref="option"/>; Cancel drops it.
    /// </summary>
    public class OptionsForm : Form
    {
        public OptionPatameters option;

        private PropertyGrid propertyGrid;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The grid edits a copy, so Cancel leaves the caller's instance untouched. After OK the
        /// caller reads the saved copy from option.
        /// </summary>
        public OptionsForm(OptionPatameters p)
        {
            option = p.Clone();

            propertyGrid = new PropertyGrid();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            propertyGrid.Location = new Point(8, 8);
            propertyGrid.Size = new Size(376, 440);
            propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            propertyGrid.SelectedObject = option;

            btnOK.Text = "OK";
            btnOK.Location = new Point(228, 456);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(309, 456);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;

            Text = "Options";
            ClientSize = new Size(392, 488);
            MinimumSize = new Size(300, 300);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.Add(propertyGrid);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK has no DialogResult of its own, so the save runs before setting DialogResult
            // closes the modal dialog.
            option.SaveOption();
            DialogResult = DialogResult.OK;
        }
    }
}
