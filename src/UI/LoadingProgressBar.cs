/*
 * Bordered panel with a large "Loading ..." label above a progress bar that stretches with the
 * panel and steps by one; callers drive both through the public fields.
 */
using System.Windows.Forms;

namespace GameWizard.UI
{
	public class LoadingProgressBar : UserControl
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ProgressBar ProgressBar;
		public System.Windows.Forms.Label Label;

		public LoadingProgressBar()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ProgressBar
			// 
			this.ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProgressBar.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ProgressBar.Location = new System.Drawing.Point(14, 32);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(443, 23);
			this.ProgressBar.Step = 1;
			this.ProgressBar.TabIndex = 0;
			// 
			// Label
			// 
			this.Label.AutoSize = true;
			this.Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Label.Location = new System.Drawing.Point(166, 0);
			this.Label.Name = "Label";
			this.Label.Size = new System.Drawing.Size(141, 31);
			this.Label.TabIndex = 1;
			this.Label.Text = "Loading ...";
			// 
			// LoadingProgressBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.Label);
			this.Controls.Add(this.ProgressBar);
			this.Name = "LoadingProgressBar";
			this.Size = new System.Drawing.Size(472, 64);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
