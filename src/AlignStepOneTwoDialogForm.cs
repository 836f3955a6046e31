/*
 * Shows one of the two alignment positioning prompts as a fixed-size dialog. The constructor flag
 * picks the title and instruction text, and the form keeps no other state, so the caller learns
 * the user's answer only from the form's DialogResult.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// The two positioning steps of the alignment. Step one puts the telescope at its mechanical
    /// reference position, whose reading sets the zero of the altitude/declination axis; step two
    /// raises the tube away from it, so that the driver can tell which way that encoder counts.
    /// OK takes the reading, Cancel cancels the connection.
    /// </summary>
    [ComVisible(false)]
    public class AlignStepOneTwoDialogForm : Form
    {
        public AlignStepOneTwoDialogForm(bool a_bStepTwo)
        {
            InitializeComponent();

            // InitializeComponent sets neither the title nor the label's text, so each branch must
            // set both; false gives step one.
            if (a_bStepTwo)
            {
                this.Text = "Alignment Step Two";
                this.instructionLabel.Text = "Raise the tube away from the reference position, moving it along the altitude/declination axis only (10 to 20 degrees is enough)."
                    + Environment.NewLine + Environment.NewLine
                    + "Then click OK.";
            }
            else
            {
                this.Text = "Alignment Step One";
                this.instructionLabel.Text = "Put the telescope at its known reference position: hard-stopped, horizontal east, with the tube level."
                    + Environment.NewLine + Environment.NewLine
                    + "Then click OK.";
            }
        }

        #region Windows Form Designer generated code

        private Label instructionLabel;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// Each button carries a DialogResult, so a click closes a dialog shown with ShowDialog
        /// without any Click handler; AcceptButton and CancelButton tie Enter and Escape to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.instructionLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new Point(12, 12);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new Size(300, 84);
            this.instructionLabel.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(98, 104);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(59, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(167, 104);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(59, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AlignStepOneTwoDialogForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(324, 140);
            this.Controls.Add(this.instructionLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlignStepOneTwoDialogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
