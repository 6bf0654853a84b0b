using System;
using System.Drawing;
using System.Windows.Forms;

namespace SierpinskiTriangle
{
    partial class SierpinskiForm
    {
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Button StartButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.StopButton = new Button();
            this.StartButton = new Button();
            this.SuspendLayout();
            //Standard Required by Windows Designer
            this.StopButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.StopButton.Location = new Point(494, 41);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new Size(51, 23);
            this.StopButton.TabIndex = 2;
            this.StopButton.Text = "Stop";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new EventHandler(this.StopButton_Click);

            //Standard Required by Windows Designer
            this.StartButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.StartButton.Location = new Point(494, 12);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new Size(51, 23);
            this.StartButton.TabIndex = 4;
            this.StartButton.Text = "Start";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new EventHandler(this.StartButton_Click);
            //Standard Required by Windows Designer
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(557, 511);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.StopButton);

            this.MinimumSize = new Size(100, 100);
            this.Name = "SierpinskiForm";
            this.Text = "Fractal Generator";
            this.Load += new EventHandler(this.SierpinskiForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.SierpinskiForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
