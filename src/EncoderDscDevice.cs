using System;
using System.Windows.Forms;
using System.Timers;
using ASCOM.Interface;
using ASCOM;
using ASCOM.Utilities;

namespace ASCOM.EncoderDsc
{
#region EncoderDscDevice

    /// <summary>
    /// ASCOM Telescope Driver for encoder based digital setting circles
    /// </summary>
    public class EncoderDscDevice
    {

        #region Member Variables

        // ASCOM Driver ID
        private string m_sDriverID;

        // Device settings
        private ScopeSettings m_settings;

        // Direction cosine matrix from sky coordinates to scope coordinates
        private SDirectionCosines[] m_fwdMatrix;

        // Direction cosine matrix from scope coordinates to sky coordinates
        private SDirectionCosines[] m_revMatrix;

        // Communications controller
        private ICommProtocol m_comm;

        // Communications protocol connection status
        private bool m_bConnected;

        // Current telescope position
        private double m_dAltitude;
        private double m_dAzimuth;
        private double m_dDeclination;
        private double m_dRightAscension;

        // Targeting data
        private bool m_bTargetRightAscensionSet;
        private bool m_bTargetDeclinationSet;
        private double m_dTargetRightAscension;
        private double m_dTargetDeclination;

        // Encoder Resolutions
        private double m_dAzResolution;
        private double m_dAltResolution;

        // Reversed declination/altitude coordinates
        private bool m_bReverseDeclination;

        // Time measurement
        private DateTime m_startTime;

        // Offset to the declination coordinate axis
        private double m_altOffset;

        // Offsets for Azimuth and Altitude values, set by Sync()
        private int m_iAzSyncOffset;
        private int m_iAltSyncOffset;

        // True if the telescope is slewing
        private bool m_bSlewing;

        // Timer used for firing the UpdatePositions event
        private System.Timers.Timer m_timer;

        // Reference to the Slewing Status dialog box
        private SlewingFeedbackForm m_slewFeedbackForm;

        // True if the telescope encoders are being queried
        private bool m_bReadingEncoders;

        #endregion

        /// <summary>
        /// Builds the settings, the protocol object, a 100 ms position timer that starts disabled,
        /// and one slew feedback form that every later slew reuses.
        /// </summary>
        public EncoderDscDevice(string a_sDriverID)
        {
            this.m_sDriverID = a_sDriverID;
            this.m_settings  = new ScopeSettings(this.m_sDriverID);

            // Check that the settings profile doesn't use a driver we no
            // longer support (Sitech).
            if (!ProtocolFactory.ProtocolNames.Contains(this.m_settings.InterfaceType))
            {
                // A saved interface type missing from ProtocolFactory.ProtocolNames is replaced by
                // the first name and saved, so GetProtocol below always receives a known name.
                MessageBox.Show("Interface type '" + this.m_settings.InterfaceType +
                                "' is no longer supported. The interface type has " +
                                "been reset to '" + ProtocolFactory.ProtocolNames[0] +
                                "'. Use the Setup form to change the interface type, if " +
                                "necessary.", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.m_settings.InterfaceType = ProtocolFactory.ProtocolNames[0];
                this.m_settings.Save();
            }

            this.m_comm              = ProtocolFactory.GetProtocol(this.m_settings.InterfaceType);
            this.m_startTime         = new DateTime();
            this.m_timer             = new System.Timers.Timer();
            this.m_timer.Interval    = 100;
            this.m_timer.Enabled     = false;
            // The timer only starts in Connect, after alignment has built the matrices that
            // UpdatePositions needs.
            this.m_timer.Elapsed     += new ElapsedEventHandler(this.UpdatePositions);
            this.m_slewFeedbackForm  = new SlewingFeedbackForm();
            // m_bSlewing follows the form's visibility, so closing the form by any means ends the
            // slew.
            this.m_slewFeedbackForm.VisibleChanged += m_slewFeedbackForm_VisibleChanged;
        }


#region ASCOM Methods / Properties

        /// <summary>
        /// Current Telescope Altitude
        /// </summary>
        public double Altitude
        {
            get
            {
                if (!this.m_bConnected)
                {
                    // Altitude must be valid when connectd
                    throw new NotConnectedException(
                        "Telescope not connected.");
                }

                // This is the value computed on the last timer tick, so it can be up to about one
                // 100 ms interval old.
                return this.m_dAltitude;
            }
        }

        /// <summary>
        /// Current Telescope Azimuth
        /// </summary>
        public double Azimuth
        {
            get
            {
                if (!this.m_bConnected)
                {
                    // Azimuth must be valid when connectd
                    throw new NotConnectedException(
                        "Telescope not connected.");
                }

                return this.m_dAzimuth;
            }
        }

        /// <summary>
        /// Communications link status
        /// </summary>
        public bool Connected
        {
            get { return this.m_bConnected; }
            set
            {
                // Connecting while already connected does nothing, so alignment is not repeated.
                // Disconnecting always runs Disconnect.
                if (value && !this.m_bConnected)
                {
                    this.Connect();
                }
                else if(!value)
                {
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// Current Telescope Declination
        /// </summary>
        public double Declination
        {
            get
            {
                if (!this.m_bConnected)
                {
                    // Declination must be valid when connectd
                    throw new NotConnectedException(
                        "Telescope not connected.");
                }

                return this.m_dDeclination;
            }
        }

        /// <summary>
        /// Current Telescope Right Ascension
        /// </summary>
        public double RightAscension
        {
            get
            {
                if (!this.m_bConnected)
                {
                    // Right Ascension must be valid when connectd
                    throw new NotConnectedException(
                        "Telescope not connected.");
                }

                return this.m_dRightAscension;
            }
        }

        /// <summary>
        /// Settings used by the driver
        /// </summary>
        public ScopeSettings Settings
        {
            get { return this.m_settings; }
        }        

        /// <summary>
        /// Current Telescope Sidereal Time
        /// </summary>
        public double SiderealTime
        {
            get
            {
                // Greenwich Sidereal time calculation
                Util ASCOMUtil = new Util();
                DateTime now = ASCOMUtil.UTCDate;
                DateTime midnight = new DateTime(now.Year, now.Month, now.Day);

                // d0 is the number of days from J2000.0 to 0h UT today, and d is the number of
                // days to now.
                double d0 = ASCOMUtil.DateUTCToJulian(midnight) - 2451545.0;   // 2451545.0 == J2000.0
                double d = ASCOMUtil.DateUTCToJulian(now) - 2451545.0;         // 2451545.0 == J2000.0
                // ut is the number of hours since UT midnight, e.g. 18:30 UTC gives 18.5.
                double ut = (d - d0) * 24.0;

                // GST is in hours. The return value adds SiteLongitude / 15, because 15 degrees
                // equal one hour, so a longitude of -75 shifts it by -5 hours. The result is
                // wrapped with % 24.
                double gst = 6.697374558 + 0.06570982441908*d0 + 1.00273790935*ut;

                double n = 125.04 - 0.052954 * d;
                double L = 280.47 + 0.98565 * d;
                double e = 23.4393 - 0.0000004 * d;

                double deltaLong = -0.000319 * Math.Sin(n) - 0.000024 * Math.Sin(2.0 * L);
                double eqOfEquinox = deltaLong * Math.Cos(e);

                // Return the local sidereal time
                return (gst + eqOfEquinox + this.m_settings.SiteLongitude / 15.0) % 24.0;
            }
        }

        void m_slewFeedbackForm_VisibleChanged(object sender, EventArgs e)
        {
            this.m_bSlewing = this.m_slewFeedbackForm.Visible;
        }

        /// <summary>
        /// Slewing state flag
        /// </summary>
        public bool Slewing
        {
            get
            {
                return this.m_bSlewing;
            }
            set
            {
                // Setting false hides the form, and VisibleChanged then clears m_bSlewing. Setting
                // true only starts a slew when none is running.
                if(this.m_bSlewing && !value)
                {
                    // Abort the slew
                    this.m_slewFeedbackForm.Hide();
                }
                else if (!this.m_bSlewing && value)
                {
                    // Start a slew
                    this.SlewAsync();
                }
            }
        }

        /// <summary>
        /// Slew target declination
        /// </summary>
        public double TargetDeclination
        {
            get
            {
                if (!this.m_bTargetDeclinationSet)
                {
                    throw new DriverValueNotSetException(
                        "Target Declination not set.");
                }

                return this.m_dTargetDeclination;
            }
            set
            {
                // Validate the coordinate
                if (value > 90.0 || value < -90.0)
                {
                    throw new DriverInvalidValueException(
                        "Target Declination must be between -90 and 90 degrees.");
                }

                // Valid range is [-90, 90] degrees inclusive. Once set, the flag is never cleared
                // for the life of this object.
                this.m_bTargetDeclinationSet = true;
                this.m_dTargetDeclination    = value;
            }
        }

        /// <summary>
        /// Slew target right ascension
        /// </summary>
        public double TargetRightAscension
        {
            get
            {
                if (!this.m_bTargetRightAscensionSet)
                {
                    throw new DriverValueNotSetException(
                        "Target Right Ascension not set.");
                }

                return this.m_dTargetRightAscension;
            }
            set
            {
                // Validate the coordinate
                if (value >= 24.0 || value < 0.0)
                {
                    throw new DriverInvalidValueException(
                        "Target RightAscension must be between 0 and 24 hours.");
                }
 
                // Valid range is [0, 24) hours, so 24.0 itself is rejected.
                this.m_bTargetRightAscensionSet = true;
                this.m_dTargetRightAscension    = value;
            }
        }

        /// <summary>
        /// UTC Date/Time
        /// </summary>
        public DateTime UTCDate
        {
            get
            {
                Util ASCOMUtil = new Util();
                return ASCOMUtil.UTCDate;
            }
        }

        /// <summary>
        /// Launch the setup dialog box; requires the driver to be disconnected
        /// </summary>
        public void SetupDialog()
        {
            // Don't permit setup dialog operations while connected
            if (this.Connected)
            {
                throw new Exception("You must disconnect from the telescope before accessing its configuration settings.");
            }

            SetupDialogForm F = new SetupDialogForm(this.m_settings);
            // The protocol object is rebuilt only on OK, so a new interface type takes effect at
            // the next Connect, which copies the port into it.
            if (F.ShowDialog() == DialogResult.OK)
            {
                this.m_settings.Save();
                this.m_comm = ProtocolFactory.GetProtocol(this.m_settings.InterfaceType);
            }
        }

        /// <summary>
        /// Synchronous slew to target
        /// </summary>
        public void Slew()
        {
            if (!this.m_bTargetRightAscensionSet || !this.m_bTargetDeclinationSet)
            {
                // Slewing TargetRightAscension and TargetDeclination must be set
                throw new DriverValueNotSetException("Slewing Target not set.");
            }

            // ShowDialog blocks until the form closes, which makes this slew synchronous.
            this.m_slewFeedbackForm.ShowInTaskbar = false;
            this.m_slewFeedbackForm.ShowDialog();
        }

        /// <summary>
        /// Asynchronous slew to target
        /// </summary>
        public void SlewAsync()
        {
            if (!this.m_bTargetRightAscensionSet || !this.m_bTargetDeclinationSet)
            {
                // Slewing TargetRightAscension and TargetDeclination must be set
                throw new DriverValueNotSetException("Slewing Target not set.");
            }

            // Show returns at once, and UpdatePositions keeps the feedback values current while
            // the form is visible.
            this.m_slewFeedbackForm.ShowInTaskbar = true;
            this.m_slewFeedbackForm.Show();
        }

        /// <summary>
        /// Sync the telescope on the target coordinates specified
        /// by the TargetRightAscension and TargetDeclination
        /// </summary>
        public void Sync()
        {
            // Sync adds the tick difference between the current reading and the target to the
            // stored offsets. GetEncoderPos subtracts those offsets, so afterwards this pointing
            // reads as the target. The timer is off while the offsets change so that no update
            // reads them half-changed.
            int iCurrentAzSyncOffset,
                iCurrentAltSyncOffset;

            if (!this.m_bTargetRightAscensionSet || !this.m_bTargetDeclinationSet)
            {
                // Sync TargetRightAscension and TargetDeclination must be set
                throw new DriverValueNotSetException("Sync Target not set.");
            }

            // Disable the UpdatePositions event
            this.m_timer.Enabled = false;

            // Determine the current sync offset values
            this.UpdateFindOffsets(out iCurrentAzSyncOffset,
                                   out iCurrentAltSyncOffset);

            // Add the current offsets to the existing offsets
            this.m_iAzSyncOffset  += iCurrentAzSyncOffset;
            this.m_iAltSyncOffset += iCurrentAltSyncOffset;

            // Enable the UpdatePositions event
            this.m_timer.Enabled = true;
        }
#endregion        

        /// <summary>
        /// Open the serial port and run the two star alignment procedure
        /// </summary>
        private void Connect()
        {
            try
            {
                // The timer is off during alignment, because UpdatePositions throws until
                // m_bConnected is set at the end of DoTwoStarAlignment.
                this.m_timer.Enabled = false;

                // Set up the communications protocol
                this.m_comm.Port      = this.m_settings.Port;
                this.m_comm.Connected = true;

                // Zero the encoders, so that an earlier sync does not shift the alignment readings
                this.m_iAzSyncOffset  = 0;
                this.m_iAltSyncOffset = 0;

                // Align the scope
                this.DoTwoStarAlignment();

                // Not slewing upon first connect
                this.m_bSlewing = false;

                // Update telescope readings
                this.m_timer.Enabled = true;
            }
            catch(Exception)
            {
                // Any failure, including a user cancel in an alignment dialog, closes the port
                // before the exception reaches the caller.
                this.Disconnect();
                throw;
            }
        }

        /// <summary>
        /// Close the communications port and disconnect the driver
        /// </summary>
        private void Disconnect()
        {
            // Wait until the encoders stop reading before disconneting
            while (this.m_bReadingEncoders)
            {
            }

            // m_bConnected is cleared last, after the timer is stopped and the port closed.
            this.m_timer.Enabled = false;
            this.m_comm.Connected = false;
            this.m_bConnected = false;
        }

        /// <summary>
        /// Find the transformation offset between the ASCOM and Telescope frames of reference
        /// using a two point coordinate match
        /// </summary>
        /// <remarks>
        ///              
        /// A point in the sky is represented by a vector from the center of the earth
        /// pointing out parallel to the surface at the point of interest.  This vector
        /// can be represented as the sum of scalar multiples of any three linearly
        /// independent vectors.  If we use unit vectors, then the scalar multiples are
        /// the cosines between the observed direction and the three unit vectors.  These
        /// cosines are referred to as direction cosines - cos(A), cos(B), and cos(C).
        /// The conversion from altitude and azimuth to celestial coordinates is easy, it
        /// just involves a translation about the y axis of (90-lattitude) degrees and the
        /// computation of the respective cosines.
        /// 
        /// The first step is to compute the vector representing the cross-product
        /// between two celestial coordinates.  A second cross-product vector is formed
        /// from the dot-product of these two cosines.
        /// 
        ///            (Celestial) = uni(N) x uni(N+1), Cn3 = Cn1 x Cn2
        ///            (Celestial) = uni(N) . uni(N+1), Cn3 = Cn1 . Cn2
        /// 
        /// If we represent these three vector points as a matrix, the first matrix would
        /// look like this
        /// 
        ///           |Xn1 Xn2 Xn3|
        ///           |Yn1 Yn2 Yn3|
        ///           |Zn1 Zn2 Zn3|
        /// 
        /// To find the difference between the Telescope coordinates and the ASCOM coordinates,
        /// we must find the transformation matrix M such that
        /// 
        ///            M . (Celestial) = (Horizon) 
        /// 
        /// When properly expanded, you will find that M is actually equal to
        /// 
        ///            M = (Celestial) . inverse(Horizon)
        /// 
        /// See the calculations in UpdateRightAscensionDeclination()
        /// for an example of how the encoder ticks captured here are used in subsequent
        /// updates of the telescope position            
        /// </remarks>
        private void DoTwoStarAlignment()
        {
            // Matrix representation of two cross-products of
            // two cosines - see remarks above
            SDirectionCosines[] scopeCosines = new SDirectionCosines[3];
            // Column 2 of each matrix is the cross product of columns 0 and 1. If the two
            // alignment stars coincide or are opposite, that product is zero and the matrix is
            // singular.
            SDirectionCosines[] skyCosines = new SDirectionCosines[3];

            // Store the encoder resolutions for later reference
            this.m_dAzResolution  = EncoderDscAppHelper.TWOPI / this.Settings.AzimuthTicks;
            this.m_dAltResolution = EncoderDscAppHelper.TWOPI / this.Settings.AltitudeTicks;

            // Set the resolution in the Arduino
            this.m_comm.SetResolutions(this.m_settings.AzimuthTicks, this.m_settings.AltitudeTicks);

            // Step One - Position the telescope for the first calibration point

            // Send a message to the operator and wait for confirmation
            AlignStepOneTwoDialogForm alignStepOne = new AlignStepOneTwoDialogForm(false);
            if (alignStepOne.ShowDialog() == DialogResult.Cancel)
            {
                // Cancel the connection
                throw new ConnectionCanceledException("Connection canceled by the user.");
            }

            // Retrieve the current reading from the encoders
            double initialAz, initialAlt;
            // Reading at the first mechanical position, which sets the direction and zero of the
            // altitude axis.
            this.GetEncoderAngles(out initialAz, out initialAlt);

            // Step Two - Position the telescope for the second calibration point
            AlignStepOneTwoDialogForm alignStepTwo =
                new AlignStepOneTwoDialogForm(true);
            if (alignStepTwo.ShowDialog() == DialogResult.Cancel)
            {
                // Cancel the connection
                throw new ConnectionCanceledException(
                    "Connection canceled by the user.");
            }

            // Retrieve the encoder values at the 2nd calibration point
            double newAz, newAlt;
            this.GetEncoderAngles(out newAz, out newAlt);

            // Check whether we should reverse the declination coordinate
            if((newAlt > initialAlt && newAlt - initialAlt < Math.PI) ||
               (initialAlt > newAlt && initialAlt - newAlt > Math.PI))
            {
                // This branch is taken when the altitude reading grew from the first to the second
                // position along the shorter way round the circle. For example, 6.2 to 0.1 rad
                // counts as growing, because the backward gap 6.1 is larger than π.
                this.m_bReverseDeclination = true;
            }
            else
            {
                this.m_bReverseDeclination = false;
            }

            // Check the altitude encoder reverse flag in the settings
            if (this.m_settings.ReverseAltitudeTicks)
            {
                // The user setting inverts whatever direction was detected.
                this.m_bReverseDeclination = !(this.m_bReverseDeclination);
            }

            // Make adjustments if we actually are going to reverse declination
            if (this.m_bReverseDeclination)
            {
                // After any reversal, the first position is defined to sit at π on the altitude
                // axis, so m_altOffset = π - initialAlt. For example, a reading of 1.2 rad gives
                // an offset of about 1.94.
                initialAlt = EncoderDscAppHelper.TWOPI - initialAlt;
            }

            // Calculate the altitude offset
            // Assume that the known location of the scope (hard-stopped horizontal east)
            // is (pi) rad on the declination axis.
            this.m_altOffset = Math.PI - initialAlt;

            // Step Three - Get the encoder and equatorial position of the first alignment star
            SelectAlignmentStarDialogForm selAlignStarDialog =
                new SelectAlignmentStarDialogForm(this.m_settings);
            // One dialog instance serves both stars, and the flag switches it between them.
            selAlignStarDialog.IsFirstAlignmentStar = true;
            if (selAlignStarDialog.ShowDialog() == DialogResult.Cancel)
            {
                throw new ConnectionCanceledException(
                    "Connection canceled by the user.");
            }

            // Record the start time of the alignment
            this.m_startTime = DateTime.Now;
            
            // Record RA and Declination of the first alignment star
            initialAz  = selAlignStarDialog.RightAscension;
            // From here initialAz and initialAlt are reused to hold the first star's RA and Dec in
            // radians, no longer encoder angles.
            initialAlt = selAlignStarDialog.Declination;

            // Retreive the encoder angle settings
            double initialEncAz, initialEncAlt;
            // The encoder angles go through the same reversal and offset steps as
            // UpdateRightAscensionDeclination, so that alignment and later readings share one
            // frame.
            this.GetEncoderAngles(out initialEncAz, out initialEncAlt);

            // If the encoder direction is reversed, modify the values accordingly
            if (this.m_settings.ReverseAzimuthTicks)
            {
                initialEncAz = EncoderDscAppHelper.TWOPI - initialEncAz;
            }

            // Compensate for the declination reversal and altitude offset
            // if it's enabled
            if (this.m_bReverseDeclination)
            {
                initialEncAlt = EncoderDscAppHelper.TWOPI - initialEncAlt;
            }
            initialEncAlt += this.m_altOffset;

            // Step Four - Get the encoder and equatorial position of the second alignment star
            selAlignStarDialog.IsFirstAlignmentStar = false;
            if (selAlignStarDialog.ShowDialog() == DialogResult.Cancel)
            {
                throw new ConnectionCanceledException(
                    "Connection canceled by the user.");
            }

            // Record the RA and Declination of the second alignment star
            double newEncAz, newEncAlt;

            // Retrieve the new encoder readings
            this.GetEncoderAngles(out newEncAz, out newEncAlt);
                        
            // Record the time the second reading was taken
            DateTime newStarReading = DateTime.Now;

            // Calculate the RA difference
            System.TimeSpan timeDiff = newStarReading.Subtract(this.m_startTime);

            // RA is moved back by the sidereal angle elapsed since the first star was recorded, so
            // both stars sit in the frame fixed at m_startTime. For example, 1 h elapsed gives
            // 1.002738 sidereal hours ≈ 0.2625 rad.
            newAz  = selAlignStarDialog.RightAscension - EncoderDscAppHelper.HrsToRad(timeDiff.TotalHours * EncoderDscAppHelper.SIDEREAL_PER_SOLAR);
            newAlt = selAlignStarDialog.Declination;

            // Compensate for a reveresed encoder direction
            if (this.Settings.ReverseAzimuthTicks)
            {
                newEncAz = EncoderDscAppHelper.TWOPI - newEncAz;
            }

            // Compensate for the declination reversal and altitude offset if it's enabled
            if (this.m_bReverseDeclination)
            {
                newEncAlt = EncoderDscAppHelper.TWOPI - newEncAlt;
            }
            newEncAlt += this.m_altOffset;

            // Step Five - Calculate the declination axis offset and adjust
            // the initalEncAlt and newEncAlt values accordingly

            int i;

            double LastMismatch, TrialMismatch, TrialOffset;
            double PositiveDecOffset = 0.0, NegativeDecOffset = 0.0;
            bool Converging = false;
            bool PositiveDone = false, NegativeDone = false;

            // starSeparationCosine is the cosine of the angular separation of the two stars from
            // their RA and Dec. LastMismatch below compares it with the same quantity computed
            // from the encoder angles.
            double starSeparationCosine = Math.Sin(initialAlt) * Math.Sin(newAlt) +
                                          Math.Cos(initialAlt) * Math.Cos(newAlt) * Math.Cos(initialAz - newAz);

            // Let's try solving this to see if we can reduce the arcminutes a little more
            LastMismatch = Math.Abs(Math.Sin(initialEncAlt) * Math.Sin(newEncAlt) +
                                    Math.Cos(initialEncAlt) * Math.Cos(newEncAlt) *
                                    Math.Cos(initialEncAz - newEncAz) - starSeparationCosine);

            // Search up to 30 degrees in steps of one arcminute
            i = 1;
            // Trial altitude shifts run in 1 arcminute steps, π/10800 rad each, up to 1799
            // arcminutes, just under 30 degrees.
            while(i < 1800)
            {
                TrialOffset = i * Math.PI / 10800.0;

                TrialMismatch = Math.Abs(Math.Sin(initialEncAlt + TrialOffset) * Math.Sin(newEncAlt + TrialOffset) +
                                         Math.Cos(initialEncAlt + TrialOffset) * Math.Cos(newEncAlt + TrialOffset) *
                                         Math.Cos(initialEncAz - newEncAz) - starSeparationCosine);

                // Converging becomes true once the mismatch drops. The first later step where it
                // stops dropping ends the search and records that step's trial shift.
                if (TrialMismatch < LastMismatch)
                {
                    Converging = true;
                }
                else if (Converging)
                {
                    PositiveDecOffset = TrialOffset;
                    PositiveDone = true;
                    break;
                }
                LastMismatch = TrialMismatch;

                i++;
            }

            LastMismatch = Math.Abs(Math.Sin(initialEncAlt) * Math.Sin(newEncAlt) +
                                    Math.Cos(initialEncAlt) * Math.Cos(newEncAlt) *
                                    Math.Cos(initialEncAz - newEncAz) - starSeparationCosine);
            i = -1;
            Converging = false;
            // Same search in the negative direction, starting again from the unshifted mismatch.
            while (i > -1800)
            {
                TrialOffset = i * Math.PI / 10800.0;

                TrialMismatch = Math.Abs(Math.Sin(initialEncAlt + TrialOffset) * Math.Sin(newEncAlt + TrialOffset) +
                                         Math.Cos(initialEncAlt + TrialOffset) * Math.Cos(newEncAlt + TrialOffset) *
                                         Math.Cos(initialEncAz - newEncAz) - starSeparationCosine);

                if (TrialMismatch < LastMismatch)
                {
                    Converging = true;
                }
                else if (Converging)
                {
                    NegativeDecOffset = TrialOffset;
                    NegativeDone = true;
                    break;
                }
                LastMismatch = TrialMismatch;

                i--;
            }

            // Back out operation
            initialEncAlt -= this.m_altOffset;
            // The offset is removed here and the adjusted offset is added back below, so both
            // encoder altitudes carry the final value.
            newEncAlt     -= this.m_altOffset;

            if (PositiveDone)
            {
                if (NegativeDone)
                {
                    if (Math.Abs(PositiveDecOffset) < Math.Abs(NegativeDecOffset))
                    {
                        this.m_altOffset += PositiveDecOffset;
                    }
                    else
                    {
                        this.m_altOffset += NegativeDecOffset;
                    }
                }
                else
                {
                    this.m_altOffset += PositiveDecOffset;
                }
            }
            else if(NegativeDone)
            {
                this.m_altOffset += NegativeDecOffset;
            }
            else
            {
                this.m_altOffset += 0.0;
            }

            // Step Six - Build a direction cosine matrix using calculated parameters
            initialEncAlt += this.m_altOffset;
            // The final offset is applied here. UpdateRightAscensionDeclination and
            // UpdateFindOffsets use the same value.
            newEncAlt     += this.m_altOffset;

            // skyCosines holds the star RA/Dec cosines and scopeCosines holds the encoder cosines.
            skyCosines[0]   = EncoderDscAppHelper.CoordsToCosines(initialAz,
                                                                  initialAlt);
            scopeCosines[0] = EncoderDscAppHelper.CoordsToCosines(initialEncAz,
                                                                  initialEncAlt);

            skyCosines[1]   = EncoderDscAppHelper.CoordsToCosines(newAz,
                                                                  newAlt);
            scopeCosines[1] = EncoderDscAppHelper.CoordsToCosines(newEncAz,
                                                                  newEncAlt);

            skyCosines[2] = EncoderDscAppHelper.CrossProduct(skyCosines[0],
                                                             skyCosines[1]);
            scopeCosines[2] = EncoderDscAppHelper.CrossProduct(scopeCosines[0],
                                                               scopeCosines[1]);

            // Invert the matrix
            this.InitMatrix(scopeCosines, skyCosines);

            // The driver is now connected to the telescope
            m_bConnected = true;
        }

        /// <summary>
        /// Retrieve the current encoder ticks and return angles
        /// </summary>
        /// <param name="a_dRightAscensionAngle">Right Ascension encoder angle</param>
        /// <param name="a_dDeclinationAngle">Declination encoder angle</param>
        private void GetEncoderAngles(out double a_dRightAscensionAngle,
                                      out double a_dDeclinationAngle)
        {
            int raTicks, decTicks;

            this.GetEncoderPos(out raTicks, out decTicks);

            // One full revolution of ticks is 2π, e.g. 2500 of 10000 ticks gives π/2.
            a_dRightAscensionAngle = EncoderDscAppHelper.TWOPI *
                                     ((double) raTicks / this.m_settings.AzimuthTicks);
            a_dDeclinationAngle    = EncoderDscAppHelper.TWOPI *
                                     ((double) decTicks / this.m_settings.AltitudeTicks);
        }

        /// <summary>
        /// Read the encoder position from the board
        /// </summary>
        /// <param name="a_iAzTicks">Count from the Azimuth encoder</param>
        /// <param name="a_iAltTicks">Count from the Altitude encoder</param>
        private void GetEncoderPos(out int a_iAzTicks,out int a_iAltTicks)
        {
            // Read the raw values
            m_comm.GetTicks(out a_iAzTicks, out a_iAltTicks);

            // Apply the offset from the last sync
            a_iAzTicks  = a_iAzTicks  - this.m_iAzSyncOffset;
            // Sync offsets are subtracted before normalizing, so a result that drops below zero is
            // normalized back into the tick range.
            a_iAltTicks = a_iAltTicks - this.m_iAltSyncOffset;

            // Normalize the values if they go out-of-bounds
            a_iAzTicks  = EncoderDscAppHelper.NormalizeTicks(a_iAzTicks,
                                          this.Settings.AzimuthTicks);
            a_iAltTicks = EncoderDscAppHelper.NormalizeTicks(a_iAltTicks,
                                          this.Settings.AltitudeTicks);
        }

        /// <summary>
        /// Convert the angles into Azimuth and Altitude tick resolutions
        /// </summary>
        private void GetEncoderPosFromAngles(double a_dRightAscensionAngle,
                                             double a_dDeclinationAngle,
                                             out int a_iRightAscensionTicks,
                                             out int a_iDeclinationTicks)
        {
            // Convert the angles to encoder ticks
            a_iRightAscensionTicks = (int)(a_dRightAscensionAngle *
                                           this.Settings.AzimuthTicks /
                                           EncoderDscAppHelper.TWOPI);
            // The (int) cast truncates toward zero, so fractional ticks are dropped before
            // normalizing.
            a_iRightAscensionTicks = EncoderDscAppHelper.NormalizeTicks(
                                        a_iRightAscensionTicks,
                                        this.Settings.AzimuthTicks);

            // Convert the angles to encoder ticks
            a_iDeclinationTicks = (int)(a_dDeclinationAngle *
                                           this.Settings.AltitudeTicks /
                                           EncoderDscAppHelper.TWOPI);
            a_iDeclinationTicks = EncoderDscAppHelper.NormalizeTicks(
                                        a_iDeclinationTicks,
                                        this.Settings.AltitudeTicks);
        }

        /// <summary>
        /// Generate the direction cosines for the scope from the sky coordinates
        /// </summary>
        /// <param name="a_skyCosines"></param>
        /// <returns></returns>
        private SDirectionCosines GetScopeCosines(SDirectionCosines a_skyCosines)
        {
            return EncoderDscAppHelper.MatrixMult3x1(this.m_fwdMatrix, a_skyCosines);
        }

        /// <summary>
        /// Generate the sky direction cosine from the scope coordinates
        /// </summary>
        /// <param name="a_scopeCosines"></param>
        /// <returns></returns>
        private SDirectionCosines GetSkyCosines(SDirectionCosines a_scopeCosines)
        {
            return EncoderDscAppHelper.MatrixMult3x1(this.m_revMatrix, a_scopeCosines);
        }

        /// <summary>
        /// Initialize the transformation matrix
        /// </summary>
        /// <param name="scopeCosines"></param>
        /// <param name="skyCosines"></param>
        private void InitMatrix(SDirectionCosines[] scopeCosines,
                                SDirectionCosines[] skyCosines)
        {
            // The second argument, the star cosines from DoTwoStarAlignment, is inverted.
            // m_fwdMatrix then maps star cosines to encoder cosines and is used by
            // UpdateFindOffsets. m_revMatrix maps the other way and is used by
            // UpdateRightAscensionDeclination.
            SDirectionCosines[] skyReciprocal = EncoderDscAppHelper.InvertMatrix(skyCosines);

            this.m_fwdMatrix = EncoderDscAppHelper.MatrixMult3x3(scopeCosines, skyReciprocal);
            this.m_revMatrix = EncoderDscAppHelper.InvertMatrix(this.m_fwdMatrix);
        }

        /// <summary>
        /// Called every 100 ms to update the telescope position coordinates
        /// </summary>
        private void UpdatePositions(Object sender, ElapsedEventArgs e)
        {
            // Set only at the end of a completed alignment.
            if (!this.m_bConnected)
            {
                throw new NotConnectedException("UpdatePositions called when telescope not connected.");
            }

            try
            {
                // System.Timers.Timer raises Elapsed on a pool thread. Disabling it during the
                // serial reads stops a slow read, with up to a 5 s timeout on EkBox, from
                // overlapping the next tick. Disconnect waits on m_bReadingEncoders.
                this.m_bReadingEncoders = true;

                // Disable periodic reads while records are updated
                this.m_timer.Enabled = false;

                // Read records from the telescope and recalculate positions
                this.UpdateRightAscensionDeclination();
                this.UpdateAltitudeAzimuth();

                // Feedback holds tick distances to the target, and only their magnitudes are
                // shown.
                if (this.m_bSlewing)
                {
                    // Only calculate feedback if in the slewing state
                    int azOffset, altOffset;
                    this.UpdateFindOffsets(out azOffset, out altOffset);

                    // Update the display
                    this.m_slewFeedbackForm.AzFeedback  = Math.Abs(azOffset);
                    this.m_slewFeedbackForm.AltFeedback = Math.Abs(altOffset);
                }

                // Enable the timer again
                this.m_timer.Enabled = true;

                this.m_bReadingEncoders = false;
            }
            catch
            {
                // After a failure the timer is not re-enabled, so position updates stop until the
                // next Connect.
                this.m_bReadingEncoders = false;
                throw;
            }
        }

        /// <summary>
        /// Update the Right Ascension and Declination coordinates
        /// given position readings from the serial port
        /// </summary>
        private void UpdateRightAscensionDeclination()
        {
            double dAzNew, dAltNew, encAz, encAlt;

            // Retrieve the current angles from the encoders
            this.GetEncoderAngles(out encAz, out encAlt);

            DateTime newTime = DateTime.Now;
            // Elapsed time since the first alignment star is turned into sidereal rotation below.
            System.TimeSpan timeDiff = newTime.Subtract(this.m_startTime);

            // Flip the changed encoder direction angles back
            if (this.Settings.ReverseAzimuthTicks)
            {
                encAz = EncoderDscAppHelper.TWOPI - encAz;
            }

            // Compensate for the declination reversal
            if (this.m_bReverseDeclination)
            {
                // Same steps as in alignment: flip the azimuth, flip the altitude, then add
                // m_altOffset, in this order.
                encAlt = EncoderDscAppHelper.TWOPI - encAlt;
            }

            // Compensate for the declination axis offset (calculated on connect)
            encAlt += this.m_altOffset;

            // Convert the encoder angles to sky cosines
            SDirectionCosines encCosines = EncoderDscAppHelper.CoordsToCosines(encAz,
                                                                              encAlt);

            // Convert the resulting cosines into Right Ascension and Declination Coordinates
            EncoderDscAppHelper.CosinesToCoords(this.GetSkyCosines(encCosines),
                                                                   out dAzNew, out dAltNew);

            // Compensate for equatorial revolutions
            dAzNew += EncoderDscAppHelper.HrsToRad(timeDiff.TotalHours * EncoderDscAppHelper.SIDEREAL_PER_SOLAR);

            // Round off to the next highest encoder resolution
            dAzNew  = this.m_dAzResolution *
                      Math.Floor(dAzNew / this.m_dAzResolution);
            // Before this, RA had the sidereal angle since m_startTime added back, undoing the
            // shift applied to the second star at alignment. Math.Floor snaps down to a whole
            // tick. For example, 1.0005 rad with a resolution of 0.000628 becomes 1592 ticks, ≈
            // 1.000283 rad.
            dAzNew  = dAzNew % EncoderDscAppHelper.TWOPI;
            dAltNew = this.m_dAltResolution *
                      Math.Floor(dAltNew / this.m_dAltResolution);

            // Update class fields
            this.m_dRightAscension = EncoderDscAppHelper.RadToHrs(dAzNew);
            this.m_dDeclination = EncoderDscAppHelper.RadToDeg(dAltNew);
        }

        /// <summary>
        /// Update the latest altitude and azimuth values using
        /// the right ascension and declination coordinates
        /// </summary>
        private void UpdateAltitudeAzimuth()
        {
            this.ConvertRightAscensionDeclinationToAltitudeAzimuth(this.m_dRightAscension,
                                                                   this.m_dDeclination,
                                                                   out this.m_dAzimuth,
                                                                   out this.m_dAltitude);
        }

        /// <summary>
        /// Convert the equatorial coordinates into Altitude and Azimuth
        /// </summary>
        /// <param name="a_dRightAscension"></param>
        /// <param name="a_dDeclination"></param>
        /// <param name="a_dAzimuth"></param>
        /// <param name="a_dAltitude"></param>
        private void ConvertRightAscensionDeclinationToAltitudeAzimuth(double a_dRightAscension,
                                                          double a_dDeclination,
                                                          out double a_dAzimuth,
                                                          out double a_dAltitude)
        {
            // Convert the coordinates from hours/degrees into radians
            double ra  = EncoderDscAppHelper.HrsToRad(a_dRightAscension);
            // RA arrives in hours and Dec in degrees, as the public properties store them.
            double dec = EncoderDscAppHelper.DegToRad(a_dDeclination);

            // Cache the site latitude in radians
            double lat = EncoderDscAppHelper.DegToRad(this.Settings.SiteLatitude);

            // Variables used for calculation
            double az, alt, hourAngle;

            // Apply the defined coordinate calculation per the ASCOM standards
            hourAngle = (EncoderDscAppHelper.HrsToRad(this.SiderealTime) - ra);
            // At the poles tan(dec) is infinite, so the result is fixed: altitude equals the
            // latitude, or its negative for the south pole.
            if(Math.Cos(dec) == 0)
            {
                if(Math.Sin(dec) > 0)
                {
                    az  = 0.0;
                    alt = EncoderDscAppHelper.DegToRad(this.Settings.SiteLatitude);
                }
                else
                {
                    az  = Math.PI;
                    alt = -EncoderDscAppHelper.DegToRad(this.Settings.SiteLatitude);
                }
            }
            else
            {
                // Adding π to atan2 gives azimuth measured from north.
                az = Math.PI  + Math.Atan2(Math.Sin(hourAngle),
                                 Math.Cos(hourAngle) * Math.Sin(lat) -
                                    Math.Tan(dec) * Math.Cos(lat));
                az  = az % EncoderDscAppHelper.TWOPI;
                alt = Math.Asin(Math.Sin(lat) * Math.Sin(dec) +
                                Math.Cos(lat) * Math.Cos(dec) * Math.Cos(hourAngle));
            }

            // Round off to the next highest encoder resolution
            az = this.m_dAzResolution *
                 Math.Floor(az / this.m_dAzResolution);
            // Snapped down to whole encoder steps, as in UpdateRightAscensionDeclination.
            alt = this.m_dAltResolution *
                  Math.Floor(alt / this.m_dAltResolution);

            // Convert back to the ASCOM coordinate system
            a_dAzimuth  = EncoderDscAppHelper.RadToDeg(az);
            a_dAltitude = EncoderDscAppHelper.RadToDeg(alt);
        }

        /// <summary>
        /// Calculate the offset in encoder ticks between the current position and the target
        /// </summary>
        private void UpdateFindOffsets(out int a_iAzOffset, out int a_iAltOffset)
        {

            // Temporary RA, Dec variables
            double dAz, dAlt;
            // Result is the tick distance from the current reading to the target, taking the
            // cheaper of two equivalent pointings.
            int azTicks, altTicks, azTicksPrevious, altTicksPrevious;

            // Retrieve the previous readings from the encoders
            this.GetEncoderPos(out azTicksPrevious, out altTicksPrevious);

            // Calculate the Sidereal time drift
            DateTime newTime  = DateTime.Now;
            System.TimeSpan timeDiff = newTime.Subtract(this.m_startTime);

            // Generate the direction cosines for the sky
            double dTargetDeclination = EncoderDscAppHelper.DegToRad(this.m_dTargetDeclination);
            // The target RA is shifted back by elapsed sidereal time into the m_startTime frame,
            // the same as the second star at alignment.
            double dTargetRightAscension =
                EncoderDscAppHelper.HrsToRad(
                    this.m_dTargetRightAscension -
                    (timeDiff.TotalHours * EncoderDscAppHelper.SIDEREAL_PER_SOLAR));
            SDirectionCosines skyCosines =
                EncoderDscAppHelper.CoordsToCosines(dTargetRightAscension,
                                                    dTargetDeclination);

            // Generate the telescope angles from the direction cosines
            EncoderDscAppHelper.CosinesToCoords(GetScopeCosines(skyCosines),
                                                out dAz, out dAlt);

            // Compensate for the declination axis offset (calculated on connect)
            dAlt -= this.m_altOffset;

            // If the encoder direction is reversed, modify the values accordingly
            if (this.Settings.ReverseAzimuthTicks)
            {
                // This undoes UpdateRightAscensionDeclination in reverse order. There the
                // reversals come before adding m_altOffset, so here the offset came off first.
                dAz = EncoderDscAppHelper.TWOPI - dAz;
            }

            // Compensate for the declination reversal
            if (this.m_bReverseDeclination)
            {
                dAlt = EncoderDscAppHelper.TWOPI - dAlt;
            }

            this.GetEncoderPosFromAngles(dAz, dAlt, out azTicks, out altTicks);
            
            // Using SCT metrology, calculate the difference between the
            // two current angles, it should take the least amount of time
            // to move from the current location to the new location based
            // on the encoder tick readings.

            int azDiff1 = azTicksPrevious - azTicks;
            // A gap larger than half a revolution is taken the other way round, keeping its sign for
            // Sync. For example, with 4000 ticks a difference of 3000 becomes -1000.
            if (this.Settings.AzimuthTicks < 2 * Math.Abs(azDiff1))
            {
                azDiff1 -= Math.Sign(azDiff1) * this.Settings.AzimuthTicks;
            }

            int altDiff1 = altTicksPrevious - altTicks;
            if(this.Settings.AltitudeTicks < 2 * Math.Abs(altDiff1))
            {
                altDiff1 -= Math.Sign(altDiff1) * this.Settings.AltitudeTicks;
            }

            // Calculate the Reciprocal Telescope coordinate
            dAz = (dAz + Math.PI) % EncoderDscAppHelper.TWOPI;
            // Second candidate: azimuth turned by π and altitude mirrored about π, a pointing on
            // the other side of the axis.
            dAlt = Math.PI - dAlt;

            // Compensate for the declination reversal
            if (this.m_bReverseDeclination)
            {
                // The mirror also mirrors the offset, so 2 × m_altOffset corrects it. The sign
                // follows the declination reversal.
                dAlt += (2.0 * this.m_altOffset);
            }
            else
            {
                dAlt -= (2.0 * this.m_altOffset);
            }

            this.GetEncoderPosFromAngles(dAz, dAlt, out azTicks, out altTicks);

            // Using SCT metrology, calculate the difference between the
            // two current angles, it should take the least amount of time
            // to move from the current location to the new location based
            // on the encoder tick readings.

            int azDiff2 = azTicksPrevious - azTicks;
            if (this.Settings.AzimuthTicks < 2 * Math.Abs(azDiff2))
            {
                azDiff2 -= Math.Sign(azDiff2) * this.Settings.AzimuthTicks;
            }

            int altDiff2 = altTicksPrevious - altTicks;
            if(this.Settings.AltitudeTicks < 2 * Math.Abs(altDiff2))
            {
                altDiff2 -= Math.Sign(altDiff2) * this.Settings.AltitudeTicks;
            }

            // Send the method informaiion back the way the main program wants to see it
            if (Math.Abs(altDiff1) + Math.Abs(azDiff1) < Math.Abs(altDiff2) + Math.Abs(azDiff2))
            {
                // The candidate with the smaller sum of axis distances wins. On a tie the second
                // candidate is used.
                a_iAltOffset = altDiff1;
                a_iAzOffset  = azDiff1;
            }
            else
            {
                a_iAltOffset = altDiff2;
                a_iAzOffset  = azDiff2;
            }
        }
    }
#endregion
}
