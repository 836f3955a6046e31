/*
 * Lets the user choose one alignment star and hands back its coordinates. The constructor fills
 * the chart combo and selects the first chart, which is shown through
 * chartCombo_SelectedIndexChanged; the caller then sets IsFirstAlignmentStar, which moves to the
 * saved default star. m_chart is the chart on screen and m_selectedStar the chosen star. Chart
 * clicks only set the list box index, and the list box handler makes the choice, so both routes
 * end in SelectStar. OK stores the chosen key in the settings, after which RightAscension and
 * Declination can be read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// Lets the user pick the alignment star that the telescope points at, from the star charts of
    /// AlignmentStarTable: on the chart itself or from the chart's list. One instance serves both
    /// alignment stars; IsFirstAlignmentStar switches it and preselects that star's saved default.
    /// </summary>
    [ComVisible(false)]
    public class SelectAlignmentStarDialogForm : Form
    {
        #region Private Members

        private ScopeSettings m_settings;
        private AlignmentStarTable m_starTable;
        private ConstellationData m_chart;
        /// <summary>
        /// Can be null, and can lie on a chart other than m_chart once the user browses elsewhere;
        /// it is kept until another star is picked.
        /// </summary>
        private AlignmentStar m_selectedStar;
        private bool m_bFirstAlignmentStar;

        #endregion

        public SelectAlignmentStarDialogForm(ScopeSettings a_settings)
        {
            InitializeComponent();

            m_settings = a_settings;
            m_starTable = new AlignmentStarTable();

            // ConstTable is a Hashtable, so the chart names are sorted here
            ArrayList names = new ArrayList(m_starTable.ConstTable.Keys);
            names.Sort();
            foreach (string sName in names)
            {
                chartCombo.Items.Add(sName);
            }
            // Raises SelectedIndexChanged, so ShowChart sets m_chart before IsFirstAlignmentStar
            // needs it; an empty ConstTable makes this line throw.
            chartCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Chooses the star asked for, shows the prompt for it and preselects its saved default.
        /// </summary>
        public bool IsFirstAlignmentStar
        {
            set
            {
                m_bFirstAlignmentStar = value;
                promptLabel.Text = "Point the telescope at the " + (value ? "first" : "second")
                    + " alignment star, then choose that star on a chart or from the list.";

                // Clears the choice first, so a default key that matches no star leaves nothing
                // chosen and the current chart in place. If several stars share the key, the last
                // one met in Hashtable order wins.
                SelectStar(null);
                string sDefaultKey = value ? m_settings.FirstDefaultAlignmentStarKey : m_settings.SecondDefaultAlignmentStarKey;
                foreach (ConstellationData chart in m_starTable.ConstTable.Values)
                {
                    foreach (AlignmentStar star in chart.StarList)
                    {
                        if (star.Key == sDefaultKey)
                        {
                            m_chart = chart;
                            SelectStar(star);
                        }
                    }
                }
                // The chart's Name must equal its ConstTable key for this to select it. ShowChart
                // is called directly because selecting the item that is already selected raises no
                // SelectedIndexChanged.
                chartCombo.SelectedItem = m_chart.Name;
                ShowChart();
            }
        }

        /// <summary>
        /// Right ascension of the chosen star, in radians.
        /// </summary>
        public double RightAscension
        {
            // Valid only after the dialog closed with OK, since okButton_Click will not close it
            // while no star is chosen.
            get { return m_selectedStar.RightAscension; }
        }

        /// <summary>
        /// Declination of the chosen star, in radians.
        /// </summary>
        public double Declination
        {
            get { return m_selectedStar.Declination; }
        }

        private void SelectStar(AlignmentStar a_star)
        {
            m_selectedStar = a_star;
            // The list and this label show DisplayText on one line, while the chart paints it with
            // its line breaks.
            selectedLabel.Text = (a_star == null) ? "No star chosen." : "Chosen: " + a_star.DisplayText.Replace("\r\n", ", ");
            chartPictureBox.Invalidate();
        }

        #region Event Handlers

        private void chartCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowChart();
        }

        /// <summary>
        /// Shows the chart chosen in the combo and lists its stars, with the chosen star selected
        /// when it is on this chart.
        /// </summary>
        private void ShowChart()
        {
            m_chart = (ConstellationData)m_starTable.ConstTable[chartCombo.SelectedItem];
            chartPictureBox.Image = m_chart.ConstImage;

            starListBox.Items.Clear();
            foreach (AlignmentStar star in m_chart.StarList)
            {
                // Items are added in StarList order, so a list index is also a StarList index,
                // which both selection handlers rely on.
                starListBox.Items.Add(star.DisplayText.Replace("\r\n", ", "));
            }
            // IndexOf gives -1 when the chosen star is null or on another chart, clearing the
            // list's selection; the handler ignores -1, so the choice survives browsing.
            starListBox.SelectedIndex = m_chart.StarList.IndexOf(m_selectedStar);
            chartPictureBox.Invalidate();
        }

        private void starListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (starListBox.SelectedIndex >= 0)
            {
                SelectStar((AlignmentStar)m_chart.StarList[starListBox.SelectedIndex]);
            }
        }

        /// <summary>
        /// A click within 10 pixels of a star's spot chooses that star.
        /// </summary>
        private void chartPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < m_chart.StarList.Count; i++)
            {
                Point location = ((AlignmentStar)m_chart.StarList[i]).Location;
                // A square of 10 pixels each way, edges included: a star at (100, 100) takes a
                // click at (110, 91). Where squares overlap, the last star in the list wins.
                if (Math.Abs(location.X - e.X) <= 10 && Math.Abs(location.Y - e.Y) <= 10)
                {
                    // Goes through starListBox_SelectedIndexChanged, so the list and the choice
                    // stay in step.
                    starListBox.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Marks each star of the chart at its spot, with its label on the side that its
        /// LabelPosition names; the chosen star is ringed.
        /// </summary>
        private void chartPictureBox_Paint(object sender, PaintEventArgs e)
        {
            foreach (AlignmentStar star in m_chart.StarList)
            {
                Point location = star.Location;
                // The 9x9 spot runs from X-4 to X+4, centred on the star; the 17x17 ring runs from
                // X-8 to X+8.
                e.Graphics.FillEllipse(Brushes.Black, location.X - 4, location.Y - 4, 9, 9);
                if (star == m_selectedStar)
                {
                    e.Graphics.DrawEllipse(Pens.Red, location.X - 8, location.Y - 8, 17, 17);
                }

                SizeF size = e.Graphics.MeasureString(star.DisplayText, this.Font);
                // Labels start 8 pixels right of and below the spot; a left or top position puts
                // the label's far edge 8 pixels away instead. A 60x13 label for a star at (200,
                // 150) placed TopLeft is drawn at (132, 129).
                float x = location.X + 8;
                float y = location.Y + 8;
                if (star.LabelPosition == ELabelPosition.TopLeft || star.LabelPosition == ELabelPosition.BottomLeft)
                {
                    x = location.X - 8 - size.Width;
                }
                if (star.LabelPosition == ELabelPosition.TopLeft || star.LabelPosition == ELabelPosition.TopRight)
                {
                    y = location.Y - 8 - size.Height;
                }
                e.Graphics.DrawString(star.DisplayText, this.Font, Brushes.Navy, x, y);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // okButton has no DialogResult of its own, so returning here keeps the dialog open,
            // also when Enter triggers it as AcceptButton.
            if (m_selectedStar == null)
            {
                MessageBox.Show("Please choose the alignment star that the telescope points at.", "Alignment Star", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The chosen star becomes the default for the next connect
            if (m_bFirstAlignmentStar)
            {
                m_settings.FirstDefaultAlignmentStarKey = m_selectedStar.Key;
            }
            else
            {
                m_settings.SecondDefaultAlignmentStarKey = m_selectedStar.Key;
            }
            // Setting DialogResult closes the dialog with OK.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Windows Form Designer generated code

        private Label promptLabel;
        private Label chartLabel;
        private ComboBox chartCombo;
        private PictureBox chartPictureBox;
        private ListBox starListBox;
        private Label selectedLabel;
        private Button okButton;
        private Button cancelButton;

        private void InitializeComponent()
        {
            this.promptLabel = new Label();
            this.chartLabel = new Label();
            this.chartCombo = new ComboBox();
            this.chartPictureBox = new PictureBox();
            this.starListBox = new ListBox();
            this.selectedLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.chartPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.promptLabel.Location = new Point(12, 9);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new Size(792, 20);
            this.promptLabel.TabIndex = 0;
            // 
            // chartLabel
            // 
            this.chartLabel.Location = new Point(12, 39);
            this.chartLabel.Name = "chartLabel";
            this.chartLabel.Size = new Size(40, 16);
            this.chartLabel.TabIndex = 1;
            this.chartLabel.Text = "Chart:";
            // 
            // chartCombo
            // 
            this.chartCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.chartCombo.Location = new Point(58, 36);
            this.chartCombo.Name = "chartCombo";
            this.chartCombo.Size = new Size(160, 21);
            this.chartCombo.TabIndex = 2;
            this.chartCombo.SelectedIndexChanged += new EventHandler(this.chartCombo_SelectedIndexChanged);
            // 
            // chartPictureBox
            // 
            this.chartPictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.chartPictureBox.Location = new Point(12, 64);
            this.chartPictureBox.Name = "chartPictureBox";
            this.chartPictureBox.Size = new Size(582, 412);
            this.chartPictureBox.TabIndex = 3;
            this.chartPictureBox.TabStop = false;
            this.chartPictureBox.Paint += new PaintEventHandler(this.chartPictureBox_Paint);
            this.chartPictureBox.MouseClick += new MouseEventHandler(this.chartPictureBox_MouseClick);
            // 
            // starListBox
            // 
            this.starListBox.HorizontalScrollbar = true;
            this.starListBox.Location = new Point(604, 64);
            this.starListBox.Name = "starListBox";
            this.starListBox.Size = new Size(200, 407);
            this.starListBox.TabIndex = 4;
            this.starListBox.SelectedIndexChanged += new EventHandler(this.starListBox_SelectedIndexChanged);
            // 
            // selectedLabel
            // 
            this.selectedLabel.Location = new Point(12, 490);
            this.selectedLabel.Name = "selectedLabel";
            this.selectedLabel.Size = new Size(580, 16);
            this.selectedLabel.TabIndex = 5;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(680, 486);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(59, 24);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(745, 486);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(59, 24);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // SelectAlignmentStarDialogForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(816, 522);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.chartLabel);
            this.Controls.Add(this.chartCombo);
            this.Controls.Add(this.chartPictureBox);
            this.Controls.Add(this.starListBox);
            this.Controls.Add(this.selectedLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectAlignmentStarDialogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Select Alignment Star";
            ((System.ComponentModel.ISupportInitialize)(this.chartPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
