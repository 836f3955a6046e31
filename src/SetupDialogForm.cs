/*
 * Edits a ScopeSettings object through a fixed-size Windows Forms dialog. The constructor fills
 * the serial port and protocol lists, and the Load handler calls SetData, which copies every
 * setting into private staging fields and onto the controls. Each control's Validating handler
 * parses its text back into the matching field and keeps focus there while the value is invalid.
 * OK re-checks the port and interface, rebuilds signed decimal coordinates from the degree, minute
 * and second parts, and only then calls GetData to write the fields back. Cancel closes without
 * writing anything, and the Test button reads live encoder ticks to decide the azimuth reversal
 * flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ASCOM;
using ASCOM.Interface;
using System.Diagnostics;
using System.IO.Ports;
using System.IO;

namespace ASCOM.EncoderDsc
{
    [ComVisible(false)]
    public class SetupDialogForm : Form
    {
        #region Private Members

        /// <summary>
        /// Settings object shared with the caller; it is read only by SetData on Load and written
        /// only by GetData on a successful OK.
        /// </summary>
        private ScopeSettings m_settings;

        /// <summary>
        /// Staging copies of every setting, filled by SetData and by the Validating handlers, and
        /// read by cmdOK_Click and GetData; the controls and m_settings are not kept in step with
        /// them continuously.
        /// </summary>
        private string m_sName;
        private string m_sDescription;

        private double m_dApertureDiameter;
        private double m_dApertureArea;
        private double m_dFocalLength;

        /// <summary>
        /// Index into alignmentModeCombo, cast to AlignmentModes in both directions, so the combo's
        /// item order must match the enum order.
        /// </summary>
        private int m_iAlignmentMode;

        private string m_sInterfaceType;

        /// <summary>
        /// Encoder ticks per revolution, limited to 1..65535 by the Validating handlers; the
        /// azimuth value also sets the quarter-turn threshold in the reverse test.
        /// </summary>
        private int m_iAzimuthTicks;
        private int m_iAltitudeTicks;

        private string m_sPort;

        private bool m_bReverseAltitudeTicks;
        private bool m_bReverseAzimuthTicks;

        /// <summary>
        /// Unsigned sexagesimal parts of the site coordinates: degrees 0..90 (latitude) or 0..180
        /// (longitude), minutes and seconds 0..59.
        /// </summary>
        private int m_iLatitudeDegrees;
        private int m_iLatitudeMinutes;
        private int m_iLatitudeSeconds;
        /// <summary>
        /// Hemisphere as a combo index: 0 is North or East, 1 is South or West, matching the item
        /// order of latDirCombo and lonDirCombo.
        /// </summary>
        private int m_iLatitudeHemisphere;
        private int m_iLongitudeDegrees;
        private int m_iLongitudeMinutes;
        private int m_iLongitudeSeconds;
        private int m_iLongitudeHemisphere;
        /// <summary>
        /// Signed decimal degrees, negative for South or West; rebuilt from the parts only in
        /// cmdOK_Click.
        /// </summary>
        private double m_dSiteLatitude;
        private double m_dSiteLongitude;
        private double m_dElevation;

        #endregion

        #region Constructor and Setup Methods

        /// <summary>
        /// Runs before Load, so both lists are filled by the time SetData tries to select the
        /// stored interface type.
        /// </summary>
        public SetupDialogForm(ScopeSettings a_settings)
        {
            InitializeComponent();

            // Save settings object for future reference
            m_settings = a_settings;

            // Replaces the designer's placeholder title with the running assembly's version
            // number.
            nameLabel.Text = "Digital Setting Circles v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Find serial ports
            foreach (String sPort in SerialPort.GetPortNames())
            {
                // Every part of the pattern is optional, so a match always succeeds; it skips
                // leading non-digits and captures the digits that follow, so a port name is
                // rebuilt as "COM" plus its number.
                Regex r = new Regex(@"[^0-9]*(?<sNum>\d*)");
                Match m = r.Match(sPort);
                if (m.Success)
                {
                    portCombo.Items.Add("COM" + m.Groups["sNum"].Value);
                }
            }
            // No port or protocol is selected until SetData runs on Load.
            portCombo.SelectedIndex = -1;

            // Find valid protocols
            foreach (String sProtocol in ProtocolFactory.ProtocolNames)
            {
                interfaceCombo.Items.Add(sProtocol);
            }
            interfaceCombo.SelectedIndex = -1;
        }

        /// <summary>
        /// Called once from the Load handler; it pulls every value from m_settings into the staging
        /// fields and pushes those fields into the controls.
        /// </summary>
        private void SetData()
        {
            // Telescope info
            m_sName = m_settings.Name;
            m_sDescription = m_settings.Description;
            m_dApertureDiameter = m_settings.ApertureDiameter;
            m_dApertureArea = m_settings.ApertureArea;
            m_dFocalLength = m_settings.FocalLength;
            m_iAlignmentMode = (int)m_settings.AlignmentMode;

            // Interface type
            m_sInterfaceType = m_settings.InterfaceType;

            // Encoder info
            m_iAzimuthTicks = m_settings.AzimuthTicks;
            m_iAltitudeTicks = m_settings.AltitudeTicks;
            m_sPort = m_settings.Port;
            m_bReverseAltitudeTicks = m_settings.ReverseAltitudeTicks;
            m_bReverseAzimuthTicks = m_settings.ReverseAzimuthTicks;

            // Site info
            m_dSiteLatitude = m_settings.SiteLatitude;
            m_dSiteLongitude = m_settings.SiteLongitude;
            m_dElevation = m_settings.SiteElevation;

            // Break out site coordinates for human-readable display as sexagesimal values
            m_iLatitudeDegrees = (int)Math.Abs(m_dSiteLatitude);
            m_iLatitudeMinutes = (int)((Math.Abs(m_dSiteLatitude) - m_iLatitudeDegrees) * 60.0);
            // Seconds are truncated toward zero, so fractional seconds are dropped from the
            // display and from any value rebuilt on OK.
            m_iLatitudeSeconds = (int)(((Math.Abs(m_dSiteLatitude) - m_iLatitudeDegrees) * 60.0 - m_iLatitudeMinutes) * 60.0);
            m_iLatitudeHemisphere = (m_dSiteLatitude >= 0.0) ? 0 : 1;
            m_iLongitudeDegrees = (int)Math.Abs(m_dSiteLongitude);
            m_iLongitudeMinutes = (int)((Math.Abs(m_dSiteLongitude) - m_iLongitudeDegrees) * 60.0);
            m_iLongitudeSeconds = (int)(((Math.Abs(m_dSiteLongitude) - m_iLongitudeDegrees) * 60.0 - m_iLongitudeMinutes) * 60.0);
            m_iLongitudeHemisphere = (m_dSiteLongitude >= 0.0) ? 0 : 1;

            // Show settings in instance variables
            telescopeNameTextbox.Text = m_sName;
            telescopeDescriptionTextbox.Text = m_sDescription;
            apertureDiameterTextbox.Text = m_dApertureDiameter.ToString();
            apertureAreaTextbox.Text = m_dApertureArea.ToString();
            focalLengthTextbox.Text = m_dFocalLength.ToString();
            alignmentModeCombo.SelectedIndex = m_iAlignmentMode;
            // A stored interface type not offered by ProtocolFactory falls back to the first
            // protocol in the list, and the staging field is updated so OK saves that fallback.
            if (interfaceCombo.Items.Contains(m_sInterfaceType))
            {
                interfaceCombo.SelectedItem = m_sInterfaceType;
            }
            else
            {
                interfaceCombo.SelectedIndex = 0;
                m_sInterfaceType = interfaceCombo.Text;
            }

            azimuthEncoderTicksTextbox.Text = m_iAzimuthTicks.ToString();
            altitudeEncoderTicksTextbox.Text = m_iAltitudeTicks.ToString();
            // Sets Text instead of the selection, so a stored port name is shown in the editable
            // combo even when it is not one of the detected ports.
            portCombo.Text = m_sPort;
            reverseAltitudeCheckbox.Checked = m_bReverseAltitudeTicks;
            reverseAzimuthCheckbox.Checked = m_bReverseAzimuthTicks;

            latDegTextbox.Text = m_iLatitudeDegrees.ToString();
            latMinTextbox.Text = m_iLatitudeMinutes.ToString();
            latSecTextbox.Text = m_iLatitudeSeconds.ToString();
            latDirCombo.SelectedIndex = m_iLatitudeHemisphere;
            lonDegTextbox.Text = m_iLongitudeDegrees.ToString();
            lonMinTextbox.Text = m_iLongitudeMinutes.ToString();
            lonSecTextbox.Text = m_iLongitudeSeconds.ToString();
            lonDirCombo.SelectedIndex = m_iLongitudeHemisphere;
            elevationTextbox.Text = m_dElevation.ToString();
        }

        /// <summary>
        /// Writes every staging field back to m_settings; cmdOK_Click calls it only after all its
        /// checks pass, so the caller's object is changed either completely or not at all.
        /// </summary>
        private void GetData()
        {
            m_settings.Name = m_sName;
            m_settings.Description = m_sDescription;
            m_settings.ApertureDiameter = m_dApertureDiameter;
            m_settings.ApertureArea = m_dApertureArea;
            m_settings.FocalLength = m_dFocalLength;
            m_settings.AlignmentMode = (AlignmentModes)m_iAlignmentMode;

            m_settings.InterfaceType = m_sInterfaceType;

            m_settings.AzimuthTicks = m_iAzimuthTicks;
            m_settings.AltitudeTicks = m_iAltitudeTicks;
            m_settings.Port = m_sPort;
            m_settings.ReverseAltitudeTicks = m_bReverseAltitudeTicks;
            m_settings.ReverseAzimuthTicks = m_bReverseAzimuthTicks;

            m_settings.SiteLatitude = m_dSiteLatitude;
            m_settings.SiteLongitude = m_dSiteLongitude;
            m_settings.SiteElevation = m_dElevation;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Loading the controls here rather than in the constructor means the combo lists are
        /// already filled when SetData selects items.
        /// </summary>
        private void SetupDialogForm_Load(object sender, EventArgs e)
        {
            SetData();
        }

        /// <summary>
        /// Each failed check shows a message and returns, leaving the dialog open and m_settings
        /// untouched.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e) // OK button event handler
        {
            // Make sure the serial port name is valid
            Regex rPort = new Regex(@"(?<port>com\d+)", RegexOptions.IgnoreCase);
            // Case-insensitive search for "com" followed by digits anywhere in the text; for
            // example "com7" is accepted and normalised to "COM7", and the normalised name is also
            // shown in the combo.
            Match mPort = rPort.Match(m_sPort);
            if (mPort.Success)
            {
                m_sPort = mPort.Groups["port"].Value.ToUpper();
                portCombo.Text = m_sPort;
            }
            else
            {
                MessageBox.Show("Serial port setting is invalid.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Make sure an interface type is selected
            if (interfaceCombo.SelectedIndex < 0)
            {
                MessageBox.Show("Interface type setting cannot be empty.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Convert site coordinates from human-readable sexagesimal to machine-readable decimal
            m_dSiteLatitude = m_iLatitudeDegrees + (m_iLatitudeMinutes / 60.0) + (m_iLatitudeSeconds / 3600.0);
            // Checked before the sign is applied, because each part is in range alone while the
            // sum can still exceed 90, as 90 d 30 m does (90.5).
            if (m_dSiteLatitude > 90)
            {
                MessageBox.Show("Site Latitude must be in the range from 0 to 90 degrees.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // South turns the value negative, so 40.5125 South becomes -40.5125.
            if (m_iLatitudeHemisphere == 1) m_dSiteLatitude = -m_dSiteLatitude;
            m_dSiteLongitude = m_iLongitudeDegrees + (m_iLongitudeMinutes / 60.0) + (m_iLongitudeSeconds / 3600.0);
            // Same combined check as latitude, with a limit of 180 degrees, before West turns the
            // value negative.
            if (m_dSiteLongitude > 180)
            {
                MessageBox.Show("Site Longitude must be in the range from 0 to 180 degrees.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (m_iLongitudeHemisphere == 1) m_dSiteLongitude = -m_dSiteLongitude;

            // Reached only after every check has passed; the result is set before the settings are
            // copied back and the form is released.
            DialogResult = DialogResult.OK;
            GetData();
            Dispose();
        }

        /// <summary>
        /// The designer sets this button to skip validation, so Cancel works even while a field
        /// holds invalid text; nothing is copied back to m_settings.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e) // Cancel button event handler
        {
            Dispose();
        }

        #region Telescope info

        /// <summary>
        /// Validating handlers run when focus leaves their control; the text handlers below set
        /// e.Cancel to keep focus on an invalid entry until it is corrected.
        /// </summary>
        private void telescopeNameTextbox_Validating(object sender, CancelEventArgs e)
        {
            m_sName = telescopeNameTextbox.Text;
        }

        private void telescopeDescriptionTextbox_Validating(object sender, CancelEventArgs e)
        {
            m_sDescription = telescopeDescriptionTextbox.Text;
        }

        private void apertureDiameterTextbox_Validating(object sender, CancelEventArgs e)
        {
            // TryParse writes the field even on failure, so an unparsable entry leaves 0 in the
            // staging field while focus is held.
            bool bResult = Double.TryParse(apertureDiameterTextbox.Text, out m_dApertureDiameter);

            if (bResult)
            {
                // Both bounds are exclusive: 0 and 100 are rejected, and 99.9 is accepted.
                bResult = ((m_dApertureDiameter > 0.0) && (m_dApertureDiameter < 100.0));
            }

            if (!bResult)
            {
                MessageBox.Show("Aperture Diameter must greater than 0 and less than 100 meters.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void apertureAreaTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Double.TryParse(apertureAreaTextbox.Text, out m_dApertureArea);
            
            if (bResult)
            {
                // Exclusive bounds of 0 and 10000 square meters.
                bResult = ((m_dApertureArea > 0.0) && (m_dApertureArea < 10000.0));
            }

            if (!bResult)
            {
                MessageBox.Show("Aperture Area must be greater than 0 and less than 10000 square meters.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void focalLengthTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Double.TryParse(focalLengthTextbox.Text, out m_dFocalLength);
            
            if (bResult)
            {
                // Exclusive bounds of 0 and 10000 meters.
                bResult = ((m_dFocalLength > 0.0) && (m_dFocalLength < 10000.0));
            }

            if (!bResult)
            {
                MessageBox.Show("Focal Length must be greater than 0 and less than 10000 meters.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void alignmentModeCombo_Validating(object sender, CancelEventArgs e)
        {
            // Stores the raw index; the designer makes this combo a drop-down list, so only listed
            // items can be chosen.
            m_iAlignmentMode = alignmentModeCombo.SelectedIndex;
        }

        #endregion

        #region Interface type

        private void interfaceCombo_Validating(object sender, CancelEventArgs e)
        {
            // Stores the displayed protocol name, which is what the protocol factory and SetData
            // look up.
            m_sInterfaceType = interfaceCombo.Text;
        }

        #endregion

        #region Encoder info

        private void azimuthEncoderTicksTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(azimuthEncoderTicksTextbox.Text, out m_iAzimuthTicks);

            if (bResult)
            {
                // Inclusive range 1..65535, so zero and negative counts are refused.
                bResult = ((m_iAzimuthTicks > 0) && (m_iAzimuthTicks <= 65535));
            }

            if (!bResult)
            {
                MessageBox.Show("RA/Azimuth Ticks/Rev must be an integer value in the range from 1 to 65535.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void altitudeEncoderTicksTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(altitudeEncoderTicksTextbox.Text, out m_iAltitudeTicks);
            
            if (bResult)
            {
                bResult = ((m_iAltitudeTicks > 0) && (m_iAltitudeTicks <= 65535));
            }

            if (!bResult)
            {
                MessageBox.Show("DEC/Altitude Ticks/Rev must be an integer value in the range from 1 to 65535.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void portCombo_Validating(object sender, CancelEventArgs e)
        {
            // No check here; the port text is validated and normalised only when OK is pressed.
            m_sPort = portCombo.Text;
        }

        private void reverseAltitudeCheckbox_Validating(object sender, CancelEventArgs e)
        {
            // The checkbox states reach the staging fields only through these Validating handlers.
            m_bReverseAltitudeTicks = reverseAltitudeCheckbox.Checked;
        }

        private void reverseAzimuthCheckbox_Validating(object sender, CancelEventArgs e)
        {
            m_bReverseAzimuthTicks = reverseAzimuthCheckbox.Checked;
        }

        #endregion

        #region Site info

        private void latDegTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(latDegTextbox.Text, out m_iLatitudeDegrees);

            if (bResult)
            {
                // Only the degrees part is range-checked here; the combined value is checked
                // against 90 in cmdOK_Click.
                bResult = ((m_iLatitudeDegrees >= 0) && (m_iLatitudeDegrees <= 90));
            }

            if (!bResult)
            {
                MessageBox.Show("Latitude Degrees must be an integer value in the range from 0 to 90 degrees.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void latMinTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(latMinTextbox.Text, out m_iLatitudeMinutes);

            if (bResult)
            {
                bResult = ((m_iLatitudeMinutes >= 0) && (m_iLatitudeMinutes <= 59));
            }

            if (!bResult)
            {
                MessageBox.Show("Latitude Minutes must be an integer value in the range from 0 to 59 minutes.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void latSecTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(latSecTextbox.Text, out m_iLatitudeSeconds);

            if (bResult)
            {
                // Integer seconds only, 0..59 inclusive; fractional seconds cannot be entered.
                bResult = ((m_iLatitudeSeconds >= 0) && (m_iLatitudeSeconds <= 59));
            }

            if (!bResult)
            {
                MessageBox.Show("Latitude Seconds must be an integer value in the range from 0 to 59 seconds.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void latDirCombo_Validating(object sender, CancelEventArgs e)
        {
            // Index 0 is North and 1 is South, following the combo's item order.
            m_iLatitudeHemisphere = latDirCombo.SelectedIndex;
        }

        private void lonDegTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(lonDegTextbox.Text, out m_iLongitudeDegrees);

            if (bResult)
            {
                // Only the degrees part is checked here; the combined value is checked against 180
                // in cmdOK_Click.
                bResult = ((m_iLongitudeDegrees >= 0) && (m_iLongitudeDegrees <= 180));
            }

            if (!bResult)
            {
                MessageBox.Show("Longitude Degrees must be an integer value in the range from 0 to 180 degrees.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void lonMinTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(lonMinTextbox.Text, out m_iLongitudeMinutes);

            if (bResult)
            {
                bResult = ((m_iLongitudeMinutes >= 0) && (m_iLongitudeMinutes <= 59));
            }

            if (!bResult)
            {
                MessageBox.Show("Longitude Minutes must be an integer value in the range from 0 to 59 minutes.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void lonSecTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Int32.TryParse(lonSecTextbox.Text, out m_iLongitudeSeconds);

            if (bResult)
            {
                bResult = ((m_iLongitudeSeconds >= 0) && (m_iLongitudeSeconds <= 59));
            }

            if (!bResult)
            {
                MessageBox.Show("Longitude Seconds must be an integer value in the range from 0 to 59 seconds.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        private void lonDirCombo_Validating(object sender, CancelEventArgs e)
        {
            // Index 0 is East and 1 is West; West makes the saved longitude negative.
            m_iLongitudeHemisphere = lonDirCombo.SelectedIndex;
        }

        private void elevationTextbox_Validating(object sender, CancelEventArgs e)
        {
            bool bResult = Double.TryParse(elevationTextbox.Text, out m_dElevation);

            if (bResult)
            {
                // Inclusive range of -300 to 10000 meters, so sites below sea level are allowed.
                bResult = ((m_dElevation >= -300.0) && (m_dElevation <= 10000.0));
            }

            if (!bResult)
            {
                MessageBox.Show("Site Elevation must be in the range from -300 to 10000 meters.", "Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        #endregion

        /// <summary>
        /// The designer sets this button to skip validation, so help can be opened while a field
        /// holds invalid text.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help PDF from the assembly's directory with the shell's default
                // handler; a failure is shown as the exception text.
                Process.Start(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase) + @"\EncoderDscHelp.pdf");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The designer wires both Click and DoubleClick to this handler.
        /// </summary>
        private void ascomPictureBox_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://ascom-standards.org/");
            }
            catch (Win32Exception noBrowser)
            {
                // A Win32Exception is shown only when its error code equals this value; a
                // Win32Exception with any other code is ignored without a message.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }

        /// <summary>
        /// Connects to the interface, samples the encoders before and after the user turns the
        /// telescope, and sets only the azimuth reversal flag.
        /// </summary>
        private void reverseEncoderTestButton_Click(object sender, EventArgs e)
        {
            // Warn the user before proceeding
            if (MessageBox.Show("The purpose of this test is to determine whether the azimuth encoder values increase or decrease when the telescope is rotated toward greater azimuth. If the rotational sense of the encoder is opposite that of the coordinate system, the software driver needs to compensate." 
                        + Environment.NewLine + Environment.NewLine 
                        + "This test is not foolproof--if you can't perform a successful alignment using the settings resulting from this test, you may need to experiment in order to find the settings that work for you." 
                        + Environment.NewLine + Environment.NewLine 
                        + "Before continuing, make sure your telescope interface is turned on and connected to the computer, and that the interface type and port are specified correctly.",
                        "Digital Setting Circles",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            {
                // User doesn't want to proceed, so exit function
                return;
            }

            // Make sure interface type and port are specified
            if (interfaceCombo.SelectedIndex < 0)
            {
                // The protocol is created from the combo's displayed name, so a selection is
                // required first.
                MessageBox.Show("Please set the interface type before trying to run this test.", "Digital Setting Circles", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (portCombo.SelectedIndex < 0)
            {
                MessageBox.Show("Please set the serial port before trying to run this test.", "Digital Setting Circles", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                // Ask EncoderDsc for the current encoder values
                ICommProtocol encoderDsc = ProtocolFactory.GetProtocol(interfaceCombo.Text);
                // Uses the staging port value, which holds the text from the last port validation
                // or OK normalisation, not necessarily the combo's current text.
                encoderDsc.Port = m_sPort;
                encoderDsc.Connected = true;
                int nAzBefore, nAltBefore;
                // First sample, taken before the user turns the telescope; the altitude values are
                // read but not used.
                encoderDsc.GetTicks(out nAzBefore, out nAltBefore);
                
                // Let the user rotate the telescope in azimuth
                DialogResult dlgResult = MessageBox.Show("Turn your telescope 10 or 20 degrees in azimuth, from north toward west if you have a dobsonian mount, or toward greater right ascension if you have an equatorial mount. Then click OK.", "EncoderDsc RA/Az Reverse Test", MessageBoxButtons.OKCancel);

                // Ask EncoderDsc again for the current encoder values
                int nAzAfter, nAltAfter;
                // Second sample, taken after the user confirms; the ticks are read even if the
                // user pressed Cancel.
                encoderDsc.GetTicks(out nAzAfter, out nAltAfter);

                // Disconnet the interface again
                encoderDsc.Connected = false;

                // If the user cancelled the test, exit function
                if (dlgResult == DialogResult.Cancel)
                {
                    return;
                }

                // See if the azimuth encoder rotates in the correct sense
                if (((nAzAfter > nAzBefore) && ((nAzAfter - nAzBefore) < (m_iAzimuthTicks) / 4)) ||
                    ((nAzAfter < nAzBefore) && ((nAzBefore - nAzAfter) > (m_iAzimuthTicks) / 4)))
                {
                    // Since the azimuth encoder rotates in the correct sense, it doesn't need to be compensated
                    m_bReverseAzimuthTicks = false;
                    MessageBox.Show("You do not need to reverse the encoder counts on the RA/Az axis.", "EncoderDsc RA/Az Reverse Test Result", MessageBoxButtons.OK);
                }
                else
                {
                    // Since the azimuth encoder rotates in the opposite sense, it does need to be compensated
                    m_bReverseAzimuthTicks = true;
                    MessageBox.Show("You need to reverse the encoder counts on the RA/Az axis.", "EncoderDsc RA/Az Reverse Test Result", MessageBoxButtons.OK);
                }
                 
                // Update the "reverseAzimuthCheckbox" control to match the result of the test
                reverseAzimuthCheckbox.Checked = m_bReverseAzimuthTicks;
            }
            catch (Exception)
            {
                MessageBox.Show("Couldn't connect to the telescope. Make sure that the correct port is specified and not already in use, and that the interface is turned on and working.", "Telescope Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Click fires after the checkbox has toggled, so Checked holds the new state; only turning
        /// it on asks for confirmation, and answering No clears it again.
        /// </summary>
        private void reverseAltitudeCheckbox_Click(object sender, EventArgs e)
        {
            if (reverseAltitudeCheckbox.Checked)
            {

                // Warn the user before proceeding
                if (MessageBox.Show("Altitude encoder counts do not usually need to be reversed. Normally, the software can automatically determine the appropriate rotational sense of the altitude encoder. " 
                            + "Only very rarely is this automatic determination wrong. " 
                            + "You should check this box only if you cannot perform a successful alignment by varying the other settings. " 
                            + Environment.NewLine + "Are you sure you want to reverse the altitude encoder counts?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    reverseAltitudeCheckbox.Checked = false;
                }
            }
        }

        /// <summary>
        /// Opens the label's web site with the shell's default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.pushto-driver.example/");
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-created controls; components owns toolTip1, and the designer-set item order of
        /// the combos defines the indices stored in the alignment and hemisphere fields.
        /// </summary>
        private IContainer components;
        private Button okButton;
        private Button cancelButton;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private TextBox telescopeDescriptionTextbox;
        private TextBox telescopeNameTextbox;
        private Label label3;
        private TextBox focalLengthTextbox;
        private Label label5;
        private TextBox apertureAreaTextbox;
        private Label label4;
        private GroupBox groupBox2;
        private CheckBox reverseAzimuthCheckbox;
        private TextBox altitudeEncoderTicksTextbox;
        private Label label7;
        private TextBox azimuthEncoderTicksTextbox;
        private Label label6;
        private Button reverseEncoderTestButton;
        private GroupBox groupBox3;
        private Label label12;
        private TextBox latSecTextbox;
        private Label label11;
        private TextBox latMinTextbox;
        private Label label10;
        private TextBox latDegTextbox;
        private Label label9;
        private Label label8;
        private Label label13;
        private TextBox lonSecTextbox;
        private Label label14;
        private TextBox lonMinTextbox;
        private Label label15;
        private TextBox lonDegTextbox;
        private ComboBox lonDirCombo;
        private ComboBox latDirCombo;
        private Label label17;
        private TextBox elevationTextbox;
        private Label label16;
        private ToolTip toolTip1;
        private TextBox apertureDiameterTextbox;
        private Label label18;
        private ComboBox portCombo;
        private ComboBox alignmentModeCombo;
        private Label label19;
        private Label nameLabel;
        private Label label21;
        private PictureBox ascomPictureBox;
        private GroupBox groupBox4;
        private Button helpButton;
        private CheckBox reverseAltitudeCheckbox;
        private Label label22;
        private ComboBox interfaceCombo;
        private LinkLabel linkLabel1;

        /// <summary>
        /// Disposes the designer's component container, which holds the tooltip, and then the form
        /// and its controls through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, sets tab order and tooltips, and wires each input's Validating
        /// event to its handler, which keeps the staging fields in sync with the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetupDialogForm));
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.groupBox1 = new GroupBox();
            this.label19 = new Label();
            this.alignmentModeCombo = new ComboBox();
            this.focalLengthTextbox = new TextBox();
            this.apertureAreaTextbox = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.telescopeDescriptionTextbox = new TextBox();
            this.telescopeNameTextbox = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.apertureDiameterTextbox = new TextBox();
            this.label3 = new Label();
            this.groupBox2 = new GroupBox();
            this.label22 = new Label();
            this.interfaceCombo = new ComboBox();
            this.groupBox4 = new GroupBox();
            this.reverseAltitudeCheckbox = new CheckBox();
            this.reverseAzimuthCheckbox = new CheckBox();
            this.reverseEncoderTestButton = new Button();
            this.label18 = new Label();
            this.portCombo = new ComboBox();
            this.altitudeEncoderTicksTextbox = new TextBox();
            this.azimuthEncoderTicksTextbox = new TextBox();
            this.label6 = new Label();
            this.label7 = new Label();
            this.groupBox3 = new GroupBox();
            this.label17 = new Label();
            this.elevationTextbox = new TextBox();
            this.label16 = new Label();
            this.lonDirCombo = new ComboBox();
            this.latDirCombo = new ComboBox();
            this.label13 = new Label();
            this.lonSecTextbox = new TextBox();
            this.label14 = new Label();
            this.lonMinTextbox = new TextBox();
            this.label15 = new Label();
            this.lonDegTextbox = new TextBox();
            this.label12 = new Label();
            this.latSecTextbox = new TextBox();
            this.label11 = new Label();
            this.latMinTextbox = new TextBox();
            this.label10 = new Label();
            this.latDegTextbox = new TextBox();
            this.label9 = new Label();
            this.label8 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.ascomPictureBox = new PictureBox();
            this.helpButton = new Button();
            this.linkLabel1 = new LinkLabel();
            this.nameLabel = new Label();
            this.label21 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.ascomPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new Point(128, 490);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(59, 24);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.toolTip1.SetToolTip(this.okButton, "Click the OK button to save these settings");
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(193, 490);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(59, 24);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.toolTip1.SetToolTip(this.cancelButton, "Click the Cancel button to discard your changes");
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.alignmentModeCombo);
            this.groupBox1.Controls.Add(this.focalLengthTextbox);
            this.groupBox1.Controls.Add(this.apertureAreaTextbox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.telescopeDescriptionTextbox);
            this.groupBox1.Controls.Add(this.telescopeNameTextbox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.apertureDiameterTextbox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new Point(13, 81);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(419, 158);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Telescope Info";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(29, 95);
            this.label19.Name = "label19";
            this.label19.Size = new Size(40, 13);
            this.label19.TabIndex = 10;
            this.label19.Text = "Mount:";
            // 
            // alignmentModeCombo
            // 
            this.alignmentModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.alignmentModeCombo.FormattingEnabled = true;
            this.alignmentModeCombo.Items.AddRange(new object[] {
            "Altitude-Azimuth",
            "Equatorial (Non-German)",
            "German Equatorial"});
            this.alignmentModeCombo.Location = new Point(76, 92);
            this.alignmentModeCombo.Name = "alignmentModeCombo";
            this.alignmentModeCombo.Size = new Size(167, 21);
            this.alignmentModeCombo.TabIndex = 2;
            this.toolTip1.SetToolTip(this.alignmentModeCombo, "Your telescope's mount type");
            this.alignmentModeCombo.Validating += new CancelEventHandler(this.alignmentModeCombo_Validating);
            // 
            // focalLengthTextbox
            // 
            this.focalLengthTextbox.Location = new Point(370, 92);
            this.focalLengthTextbox.Name = "focalLengthTextbox";
            this.focalLengthTextbox.Size = new Size(41, 20);
            this.focalLengthTextbox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.focalLengthTextbox, "Your telescope's focal length in meters (0 to 10000)");
            this.focalLengthTextbox.WordWrap = false;
            this.focalLengthTextbox.Validating += new CancelEventHandler(this.focalLengthTextbox_Validating);
            // 
            // apertureAreaTextbox
            // 
            this.apertureAreaTextbox.Location = new Point(301, 125);
            this.apertureAreaTextbox.Name = "apertureAreaTextbox";
            this.apertureAreaTextbox.Size = new Size(41, 20);
            this.apertureAreaTextbox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.apertureAreaTextbox, "Your telescope's unobstructed aperture area  in square meters (0 to 10000)");
            this.apertureAreaTextbox.WordWrap = false;
            this.apertureAreaTextbox.Validating += new CancelEventHandler(this.apertureAreaTextbox_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(232, 128);
            this.label4.Name = "label4";
            this.label4.Size = new Size(63, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Area (sq m):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(275, 95);
            this.label5.Name = "label5";
            this.label5.Size = new Size(89, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Focal Length (m):";
            // 
            // telescopeDescriptionTextbox
            // 
            this.telescopeDescriptionTextbox.Location = new Point(76, 45);
            this.telescopeDescriptionTextbox.MaxLength = 999;
            this.telescopeDescriptionTextbox.Multiline = true;
            this.telescopeDescriptionTextbox.Name = "telescopeDescriptionTextbox";
            this.telescopeDescriptionTextbox.Size = new Size(335, 41);
            this.telescopeDescriptionTextbox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.telescopeDescriptionTextbox, "A description of your telescope system");
            this.telescopeDescriptionTextbox.Validating += new CancelEventHandler(this.telescopeDescriptionTextbox_Validating);
            // 
            // telescopeNameTextbox
            // 
            this.telescopeNameTextbox.Location = new Point(75, 18);
            this.telescopeNameTextbox.MaxLength = 80;
            this.telescopeNameTextbox.Name = "telescopeNameTextbox";
            this.telescopeNameTextbox.Size = new Size(336, 20);
            this.telescopeNameTextbox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.telescopeNameTextbox, "A short name for your telescope");
            this.telescopeNameTextbox.WordWrap = false;
            this.telescopeNameTextbox.Validating += new CancelEventHandler(this.telescopeNameTextbox_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Description:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(31, 21);
            this.label1.Name = "label1";
            this.label1.Size = new Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // apertureDiameterTextbox
            // 
            this.apertureDiameterTextbox.Location = new Point(178, 125);
            this.apertureDiameterTextbox.Name = "apertureDiameterTextbox";
            this.apertureDiameterTextbox.Size = new Size(41, 20);
            this.apertureDiameterTextbox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.apertureDiameterTextbox, "Your telescope's aperture diameter in meters (0 to 100)");
            this.apertureDiameterTextbox.WordWrap = false;
            this.apertureDiameterTextbox.Validating += new CancelEventHandler(this.apertureDiameterTextbox_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(86, 128);
            this.label3.Name = "label3";
            this.label3.Size = new Size(86, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Aperture Dia (m):";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.interfaceCombo);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.portCombo);
            this.groupBox2.Controls.Add(this.altitudeEncoderTicksTextbox);
            this.groupBox2.Controls.Add(this.azimuthEncoderTicksTextbox);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new Point(13, 245);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(419, 133);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Encoder Info";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new Point(54, 20);
            this.label22.Name = "label22";
            this.label22.Size = new Size(79, 13);
            this.label22.TabIndex = 15;
            this.label22.Text = "Interface Type:";
            // 
            // interfaceCombo
            // 
            this.interfaceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.interfaceCombo.FormattingEnabled = true;
            this.interfaceCombo.Location = new Point(139, 15);
            this.interfaceCombo.Name = "interfaceCombo";
            this.interfaceCombo.Size = new Size(265, 21);
            this.interfaceCombo.TabIndex = 0;
            this.interfaceCombo.Validating += new CancelEventHandler(this.interfaceCombo_Validating);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.reverseAltitudeCheckbox);
            this.groupBox4.Controls.Add(this.reverseAzimuthCheckbox);
            this.groupBox4.Controls.Add(this.reverseEncoderTestButton);
            this.groupBox4.Location = new Point(205, 45);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(200, 76);
            this.groupBox4.TabIndex = 13;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Reverse Encoder Counts?";
            // 
            // reverseAltitudeCheckbox
            // 
            this.reverseAltitudeCheckbox.AutoSize = true;
            this.reverseAltitudeCheckbox.Location = new Point(42, 21);
            this.reverseAltitudeCheckbox.Name = "reverseAltitudeCheckbox";
            this.reverseAltitudeCheckbox.Size = new Size(61, 17);
            this.reverseAltitudeCheckbox.TabIndex = 0;
            this.reverseAltitudeCheckbox.Text = "Altitude";
            this.toolTip1.SetToolTip(this.reverseAltitudeCheckbox, "Check this box if your telescope's Dec/Alt encoder rotational sense needs to be reversed (normally leave this unchecked--check this only if you can't get the telescope to align)");
            this.reverseAltitudeCheckbox.UseVisualStyleBackColor = true;
            this.reverseAltitudeCheckbox.Click += new EventHandler(this.reverseAltitudeCheckbox_Click);
            this.reverseAltitudeCheckbox.Validating += new CancelEventHandler(this.reverseAltitudeCheckbox_Validating);
            // 
            // reverseAzimuthCheckbox
            // 
            this.reverseAzimuthCheckbox.AutoSize = true;
            this.reverseAzimuthCheckbox.Location = new Point(42, 48);
            this.reverseAzimuthCheckbox.Name = "reverseAzimuthCheckbox";
            this.reverseAzimuthCheckbox.Size = new Size(63, 17);
            this.reverseAzimuthCheckbox.TabIndex = 1;
            this.reverseAzimuthCheckbox.Text = "Azimuth";
            this.toolTip1.SetToolTip(this.reverseAzimuthCheckbox, "Check this box if your telescope's RA/Azimuth encoder rotational sense needs to be reversed (click the Test button if you're not sure)");
            this.reverseAzimuthCheckbox.UseVisualStyleBackColor = true;
            this.reverseAzimuthCheckbox.Validating += new CancelEventHandler(this.reverseAzimuthCheckbox_Validating);
            // 
            // reverseEncoderTestButton
            // 
            this.reverseEncoderTestButton.Location = new Point(113, 45);
            this.reverseEncoderTestButton.Name = "reverseEncoderTestButton";
            this.reverseEncoderTestButton.Size = new Size(50, 23);
            this.reverseEncoderTestButton.TabIndex = 2;
            this.reverseEncoderTestButton.Text = " Test...";
            this.toolTip1.SetToolTip(this.reverseEncoderTestButton, "Click the Test button to determine whether the rotational sense of your telescope's RA/Azimuth encoder should be reversed");
            this.reverseEncoderTestButton.UseVisualStyleBackColor = true;
            this.reverseEncoderTestButton.Click += new EventHandler(this.reverseEncoderTestButton_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(37, 103);
            this.label18.Name = "label18";
            this.label18.Size = new Size(58, 13);
            this.label18.TabIndex = 12;
            this.label18.Text = "Serial Port:";
            // 
            // portCombo
            // 
            this.portCombo.FormattingEnabled = true;
            this.portCombo.Location = new Point(101, 100);
            this.portCombo.Name = "portCombo";
            this.portCombo.Size = new Size(89, 21);
            this.portCombo.Sorted = true;
            this.portCombo.TabIndex = 3;
            this.toolTip1.SetToolTip(this.portCombo, "The serial port to which your EncoderDsc is connected. If the names of the listed serial ports are corrupted, type in the correct port name (\"COMnn\").");
            this.portCombo.Validating += new CancelEventHandler(this.portCombo_Validating);
            // 
            // altitudeEncoderTicksTextbox
            // 
            this.altitudeEncoderTicksTextbox.Location = new Point(139, 74);
            this.altitudeEncoderTicksTextbox.Name = "altitudeEncoderTicksTextbox";
            this.altitudeEncoderTicksTextbox.Size = new Size(51, 20);
            this.altitudeEncoderTicksTextbox.TabIndex = 2;
            this.toolTip1.SetToolTip(this.altitudeEncoderTicksTextbox, "The number of encoder ticks per revolution (1 to 65535) of your telescope on its Declination or Altitude axis");
            this.altitudeEncoderTicksTextbox.WordWrap = false;
            this.altitudeEncoderTicksTextbox.Validating += new CancelEventHandler(this.altitudeEncoderTicksTextbox_Validating);
            // 
            // azimuthEncoderTicksTextbox
            // 
            this.azimuthEncoderTicksTextbox.Location = new Point(139, 48);
            this.azimuthEncoderTicksTextbox.Name = "azimuthEncoderTicksTextbox";
            this.azimuthEncoderTicksTextbox.Size = new Size(51, 20);
            this.azimuthEncoderTicksTextbox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.azimuthEncoderTicksTextbox, "The number of encoder ticks per revolution (1 to 65535) of your telescope on its Right Ascension or Azimuth axis");
            this.azimuthEncoderTicksTextbox.WordWrap = false;
            this.azimuthEncoderTicksTextbox.Validating += new CancelEventHandler(this.azimuthEncoderTicksTextbox_Validating);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 51);
            this.label6.Name = "label6";
            this.label6.Size = new Size(121, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "RA/Azimuth Ticks/Rev:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(7, 77);
            this.label7.Name = "label7";
            this.label7.Size = new Size(126, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "DEC/Altitude Ticks/Rev:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.elevationTextbox);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.lonDirCombo);
            this.groupBox3.Controls.Add(this.latDirCombo);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.lonSecTextbox);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.lonMinTextbox);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.lonDegTextbox);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.latSecTextbox);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.latMinTextbox);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.latDegTextbox);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new Point(13, 385);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(419, 99);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Site Info";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(184, 72);
            this.label17.Name = "label17";
            this.label17.Size = new Size(15, 13);
            this.label17.TabIndex = 18;
            this.label17.Text = "m";
            // 
            // elevationTextbox
            // 
            this.elevationTextbox.Location = new Point(121, 69);
            this.elevationTextbox.Name = "elevationTextbox";
            this.elevationTextbox.Size = new Size(60, 20);
            this.elevationTextbox.TabIndex = 8;
            this.toolTip1.SetToolTip(this.elevationTextbox, "The elevation in meters (-300 to 10000) of your observing site");
            this.elevationTextbox.WordWrap = false;
            this.elevationTextbox.Validating += new CancelEventHandler(this.elevationTextbox_Validating);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(61, 72);
            this.label16.Name = "label16";
            this.label16.Size = new Size(54, 13);
            this.label16.TabIndex = 16;
            this.label16.Text = "Elevation:";
            // 
            // lonDirCombo
            // 
            this.lonDirCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lonDirCombo.FormattingEnabled = true;
            this.lonDirCombo.Items.AddRange(new object[] {
            "East",
            "West"});
            this.lonDirCombo.Location = new Point(300, 43);
            this.lonDirCombo.Name = "lonDirCombo";
            this.lonDirCombo.Size = new Size(60, 21);
            this.lonDirCombo.TabIndex = 7;
            this.toolTip1.SetToolTip(this.lonDirCombo, "The hemisphere (East or West) of your observing site");
            this.lonDirCombo.Validating += new CancelEventHandler(this.lonDirCombo_Validating);
            // 
            // latDirCombo
            // 
            this.latDirCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.latDirCombo.FormattingEnabled = true;
            this.latDirCombo.Items.AddRange(new object[] {
            "North",
            "South"});
            this.latDirCombo.Location = new Point(300, 17);
            this.latDirCombo.Name = "latDirCombo";
            this.latDirCombo.Size = new Size(60, 21);
            this.latDirCombo.TabIndex = 3;
            this.toolTip1.SetToolTip(this.latDirCombo, "The hemisphere (North or South) of your observing site");
            this.latDirCombo.Validating += new CancelEventHandler(this.latDirCombo_Validating);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(278, 46);
            this.label13.Name = "label13";
            this.label13.Size = new Size(12, 13);
            this.label13.TabIndex = 6;
            this.label13.Text = "s";
            // 
            // lonSecTextbox
            // 
            this.lonSecTextbox.Location = new Point(242, 43);
            this.lonSecTextbox.Name = "lonSecTextbox";
            this.lonSecTextbox.Size = new Size(33, 20);
            this.lonSecTextbox.TabIndex = 6;
            this.toolTip1.SetToolTip(this.lonSecTextbox, "The longitude seconds (0 to 59) of your observing site");
            this.lonSecTextbox.WordWrap = false;
            this.lonSecTextbox.Validating += new CancelEventHandler(this.lonSecTextbox_Validating);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(217, 46);
            this.label14.Name = "label14";
            this.label14.Size = new Size(15, 13);
            this.label14.TabIndex = 5;
            this.label14.Text = "m";
            // 
            // lonMinTextbox
            // 
            this.lonMinTextbox.Location = new Point(181, 43);
            this.lonMinTextbox.Name = "lonMinTextbox";
            this.lonMinTextbox.Size = new Size(33, 20);
            this.lonMinTextbox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.lonMinTextbox, "The longitude minutes (0 to 59) of your observing site");
            this.lonMinTextbox.WordWrap = false;
            this.lonMinTextbox.Validating += new CancelEventHandler(this.lonMinTextbox_Validating);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(157, 46);
            this.label15.Name = "label15";
            this.label15.Size = new Size(13, 13);
            this.label15.TabIndex = 4;
            this.label15.Text = "d";
            // 
            // lonDegTextbox
            // 
            this.lonDegTextbox.Location = new Point(121, 43);
            this.lonDegTextbox.Name = "lonDegTextbox";
            this.lonDegTextbox.Size = new Size(33, 20);
            this.lonDegTextbox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.lonDegTextbox, "The longitude degrees (0 to 180) of your observing site");
            this.lonDegTextbox.WordWrap = false;
            this.lonDegTextbox.Validating += new CancelEventHandler(this.lonDegTextbox_Validating);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(278, 20);
            this.label12.Name = "label12";
            this.label12.Size = new Size(12, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "s";
            // 
            // latSecTextbox
            // 
            this.latSecTextbox.Location = new Point(242, 17);
            this.latSecTextbox.Name = "latSecTextbox";
            this.latSecTextbox.Size = new Size(33, 20);
            this.latSecTextbox.TabIndex = 2;
            this.toolTip1.SetToolTip(this.latSecTextbox, "The latitude seconds (0 to 59) of your observing site");
            this.latSecTextbox.WordWrap = false;
            this.latSecTextbox.Validating += new CancelEventHandler(this.latSecTextbox_Validating);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(217, 20);
            this.label11.Name = "label11";
            this.label11.Size = new Size(15, 13);
            this.label11.TabIndex = 1;
            this.label11.Text = "m";
            // 
            // latMinTextbox
            // 
            this.latMinTextbox.Location = new Point(181, 17);
            this.latMinTextbox.Name = "latMinTextbox";
            this.latMinTextbox.Size = new Size(33, 20);
            this.latMinTextbox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.latMinTextbox, "The latitude minutes (0 to 59) of your observing site");
            this.latMinTextbox.WordWrap = false;
            this.latMinTextbox.Validating += new CancelEventHandler(this.latMinTextbox_Validating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(157, 20);
            this.label10.Name = "label10";
            this.label10.Size = new Size(13, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "d";
            // 
            // latDegTextbox
            // 
            this.latDegTextbox.Location = new Point(121, 17);
            this.latDegTextbox.Name = "latDegTextbox";
            this.latDegTextbox.Size = new Size(33, 20);
            this.latDegTextbox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.latDegTextbox, "The latitude degrees (0 to 90) of your observing site");
            this.latDegTextbox.WordWrap = false;
            this.latDegTextbox.Validating += new CancelEventHandler(this.latDegTextbox_Validating);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(58, 46);
            this.label9.Name = "label9";
            this.label9.Size = new Size(57, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Longitude:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(67, 20);
            this.label8.Name = "label8";
            this.label8.Size = new Size(48, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Latitude:";
            // 
            // ascomPictureBox
            // 
            this.ascomPictureBox.Cursor = Cursors.Hand;
            this.ascomPictureBox.Image = Properties.Resources.ASCOM;
            this.ascomPictureBox.Location = new Point(377, 8);
            this.ascomPictureBox.Name = "ascomPictureBox";
            this.ascomPictureBox.Size = new Size(55, 61);
            this.ascomPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.ascomPictureBox.TabIndex = 26;
            this.ascomPictureBox.TabStop = false;
            this.toolTip1.SetToolTip(this.ascomPictureBox, "Click here to go to the ASCOM web site");
            this.ascomPictureBox.Click += new EventHandler(this.ascomPictureBox_Click);
            this.ascomPictureBox.DoubleClick += new EventHandler(this.ascomPictureBox_Click);
            // 
            // helpButton
            // 
            this.helpButton.CausesValidation = false;
            this.helpButton.Location = new Point(258, 490);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new Size(59, 24);
            this.helpButton.TabIndex = 2;
            this.helpButton.Text = "Help...";
            this.toolTip1.SetToolTip(this.helpButton, "Click the Help button for help with these settings");
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new EventHandler(this.helpButton_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new Point(16, 53);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(130, 15);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.pushto-driver.example/";
            this.toolTip1.SetToolTip(this.linkLabel1, "Click here to visit The Sky Notes web site");
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new Font("Arial", 14.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.ForeColor = Color.DarkRed;
            this.nameLabel.Location = new Point(11, 9);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(289, 23);
            this.nameLabel.TabIndex = 24;
            this.nameLabel.Text = "Digital Setting Circles vx.x.x.x";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = Color.Black;
            this.label21.Location = new Point(15, 36);
            this.label21.Name = "label21";
            this.label21.Size = new Size(339, 14);
            this.label21.TabIndex = 25;
            this.label21.Text = "Driver for \"push-to\" telescopes Copyright © 2020 by Jordan Vale";
            // 
            // SetupDialogForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(444, 528);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.ascomPictureBox);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupDialogForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Digital Setting Circles Setup";
            this.Load += new EventHandler(this.SetupDialogForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.ascomPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
