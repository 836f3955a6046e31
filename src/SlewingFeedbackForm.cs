using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// Push-to guidance: shows the encoder ticks still to go on each axis while the user pushes
    /// the telescope toward the target. EncoderDscDevice keeps one instance for every slew, and its
    /// slewing state follows this window's visibility, so the window is only ever hidden.
    /// </summary>
    [ComVisible(false)]
    public class SlewingFeedbackForm : Form
    {
        // The visibility that VisibleChanged last told of
        private bool m_bVisibleRaised;

        public SlewingFeedbackForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Azimuth ticks still to go. Set from the position timer's thread, so the value is handed
        /// to the form's own thread.
        /// </summary>
        public int AzFeedback
        {
            set
            {
                ShowTicks(azTicksLabel, value);
            }
        }

        /// <summary>
        /// Altitude ticks still to go, set like AzFeedback.
        /// </summary>
        public int AltFeedback
        {
            set
            {
                ShowTicks(altTicksLabel, value);
            }
        }

        private void ShowTicks(Label a_label, int a_iTicks)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(delegate { a_label.Text = a_iTicks.ToString(); }));
                }
            }
            else
            {
                a_label.Text = a_iTicks.ToString();
            }
        }

        /// <summary>
        /// When a change of ShowInTaskbar has recreated the window's handle, as EncoderDscDevice
        /// does between its slews, Mono's ShowDialog shows the form without raising
        /// VisibleChanged. The event is raised here; OnVisibleChanged passes it on only when the
        /// visibility really changed, so each change is told once.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            OnVisibleChanged(EventArgs.Empty);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible != m_bVisibleRaised)
            {
                m_bVisibleRaised = Visible;
                base.OnVisibleChanged(e);
            }
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// The close box ends the slew like the button: the window is hidden, not disposed, so
        /// the next slew shows it again.
        /// </summary>
        private void SlewingFeedbackForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        #region Windows Form Designer generated code

        private Label instructionLabel;
        private Label azLabel;
        private Label azTicksLabel;
        private Label altLabel;
        private Label altTicksLabel;
        private Button stopButton;

        private void InitializeComponent()
        {
            this.instructionLabel = new Label();
            this.azLabel = new Label();
            this.azTicksLabel = new Label();
            this.altLabel = new Label();
            this.altTicksLabel = new Label();
            this.stopButton = new Button();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new Point(12, 9);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new Size(260, 30);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Push the telescope until both counts reach zero.";
            // 
            // azLabel
            // 
            this.azLabel.Location = new Point(12, 48);
            this.azLabel.Name = "azLabel";
            this.azLabel.Size = new Size(140, 20);
            this.azLabel.TabIndex = 1;
            this.azLabel.Text = "RA/Azimuth ticks to go:";
            // 
            // azTicksLabel
            // 
            this.azTicksLabel.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.azTicksLabel.Location = new Point(160, 46);
            this.azTicksLabel.Name = "azTicksLabel";
            this.azTicksLabel.Size = new Size(110, 22);
            this.azTicksLabel.TabIndex = 2;
            this.azTicksLabel.Text = "0";
            this.azTicksLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // altLabel
            // 
            this.altLabel.Location = new Point(12, 78);
            this.altLabel.Name = "altLabel";
            this.altLabel.Size = new Size(140, 20);
            this.altLabel.TabIndex = 3;
            this.altLabel.Text = "DEC/Altitude ticks to go:";
            // 
            // altTicksLabel
            // 
            this.altTicksLabel.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.altTicksLabel.Location = new Point(160, 76);
            this.altTicksLabel.Name = "altTicksLabel";
            this.altTicksLabel.Size = new Size(110, 22);
            this.altTicksLabel.TabIndex = 4;
            this.altTicksLabel.Text = "0";
            this.altTicksLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // stopButton
            // 
            this.stopButton.Location = new Point(98, 112);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new Size(88, 24);
            this.stopButton.TabIndex = 5;
            this.stopButton.Text = "Stop Slewing";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new EventHandler(this.stopButton_Click);
            // 
            // SlewingFeedbackForm
            // 
            this.AcceptButton = this.stopButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 148);
            this.Controls.Add(this.instructionLabel);
            this.Controls.Add(this.azLabel);
            this.Controls.Add(this.azTicksLabel);
            this.Controls.Add(this.altLabel);
            this.Controls.Add(this.altTicksLabel);
            this.Controls.Add(this.stopButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SlewingFeedbackForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Slewing to Target";
            this.FormClosing += new FormClosingEventHandler(this.SlewingFeedbackForm_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
