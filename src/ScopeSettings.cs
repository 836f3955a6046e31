/*
 * Holds one telescope driver's configuration and keeps it in the ASCOM Profile store under the
 * driver ID given to the constructor. The constructor loads stored values over the field defaults.
 * After that, most setters validate their value and write it to the profile immediately, while
 * Save writes every field at once. InterfaceType is the one setting whose setter only changes
 * memory, so it reaches the profile only through Save. Values read by Load skip the setters' range
 * checks.
 */
using ASCOM.Utilities;

namespace ASCOM.EncoderDsc
{
    public class ScopeSettings
    {
        /// <summary>
        /// Field initializers run before this body, so Load sees the defaults below and keeps them
        /// for any key that is stored empty.
        /// </summary>
        public ScopeSettings(string a_sDriverID)
        {
            m_sDriverID = a_sDriverID;
            m_profile = new Profile();
            Load();
        }

        public string Name
        {
            get
            {
                return m_sName;
            }

            set
            {
                m_sName = value;
                m_profile.WriteValue(m_sDriverID, "Name", m_sName);
            }
        }

        public string Description
        {
            get
            {
                return m_sDescription;
            }

            set
            {
                m_sDescription = value;
                m_profile.WriteValue(m_sDriverID, "Description", m_sDescription);
            }
        }

        public string Port
        {
            get
            {
                return m_sPort;
            }

            set
            {
                m_sPort = value;
                m_profile.WriteValue(m_sDriverID, "Port", m_sPort);
            }
        }

        public double SiteLatitude
        {
            get
            {
                return m_dSiteLatitude;
            }

            set
            {
                // Bounds are inclusive, so -90 and 90 are accepted. A value of 90.5 throws before
                // anything is written.
                if ((value < -90) || (value > 90))
                {
                    throw new DriverInvalidValueException("Site latitude must be in the range from -90 to 90 degrees.");
                }

                m_dSiteLatitude = value;
                // Written with the current culture's number format, which Load parses back with
                // double.TryParse in the same culture.
                m_profile.WriteValue(m_sDriverID, "SiteLatitude", m_dSiteLatitude.ToString());
            }
        }

        public double SiteLongitude
        {
            get
            {
                return m_dSiteLongitude;
            }

            set
            {
                // Inclusive bounds: 180 passes, while 180.1 throws and leaves both the field and
                // the profile unchanged.
                if ((value < -180) || (value > 180))
                {
                    throw new DriverInvalidValueException("site longitude must be in the range from -180 to 180 degrees.");
                }

                m_dSiteLongitude = value;
                m_profile.WriteValue(m_sDriverID, "SiteLongitude", m_dSiteLongitude.ToString());
            }
        }

        public double SiteElevation
        {
            get
            {
                return m_dSiteElevation;
            }

            set
            {
                // Inclusive bounds: -300 and 10000 are accepted.
                if ((value < -300) || (value > 10000))
                {
                    throw new DriverInvalidValueException("Site elevation must be in the range from -300 to 10000 meters.");
                }

                m_dSiteElevation = value;
                m_profile.WriteValue(m_sDriverID, "SiteElevation", m_dSiteElevation.ToString());
            }
        }

        public string InterfaceType
        {
            get
            {
                return m_sInterfaceType;
            }

            set
            {
                // Only the field changes here, so a Load before Save brings back the previously
                // stored name.
                m_sInterfaceType = value;
            }
        }

        public int AzimuthTicks
        {
            get
            {
                return m_iAzimuthTicks;
            }

            set
            {
                // Inclusive bounds: 4000 passes, while 0 or 70000 throws before anything is
                // written.
                if ((value < 1) || (value > 65535))
                {
                    throw new DriverInvalidValueException("Azimuth ticks must be in the range from 1 to 65535.");
                }

                m_iAzimuthTicks = value;
                m_profile.WriteValue(m_sDriverID, "AzimuthTicks", m_iAzimuthTicks.ToString());
            }
        }

        public int AltitudeTicks
        {
            get
            {
                return m_iAltitudeTicks;
            }

            set
            {
                if ((value < 1) || (value > 65535))
                {
                    throw new DriverInvalidValueException("Altitude ticks must be in the range from 1 to 65535.");
                }

                m_iAltitudeTicks = value;
                m_profile.WriteValue(m_sDriverID, "AltitudeTicks", m_iAltitudeTicks.ToString());
            }
        }

        public bool ReverseAltitudeTicks
        {
            get
            {
                return m_bReverseAltitudeTicks;
            }

            set
            {
                m_bReverseAltitudeTicks = value;
                // The key is ReverseAltTicks, not the property name. Load reads the same short
                // key, so both must change together.
                m_profile.WriteValue(m_sDriverID, "ReverseAltTicks", m_bReverseAltitudeTicks.ToString());
            }
        }

        public bool ReverseAzimuthTicks
        {
            get
            {
                return m_bReverseAzimuthTicks;
            }

            set
            {
                m_bReverseAzimuthTicks = value;
                // The key is ReverseAzTicks, which Load also uses.
                m_profile.WriteValue(m_sDriverID, "ReverseAzTicks", m_bReverseAzimuthTicks.ToString());
            }
        }

        public ASCOM.Interface.AlignmentModes AlignmentMode
        {
            get
            {
                // The cast is unchecked, so any integer loaded from the profile comes back as an
                // AlignmentModes value even if no member has that number.
                return (Interface.AlignmentModes)m_iAlignmentMode;
            }

            set
            {
                m_iAlignmentMode = (int)value;
                m_profile.WriteValue(m_sDriverID, "AlignmentMode", m_iAlignmentMode.ToString());
            }
        }

        public double ApertureDiameter
        {
            get
            {
                return m_dApertureDiameter;
            }

            set
            {
                // Exclusive bounds: 0 and 100 are rejected, while 99.9 is accepted.
                if ((value <= 0) || (value >= 100))
                {
                    throw new DriverInvalidValueException("Aperture diameter must greater than 0 and less than 100 meters.");
                }

                m_dApertureDiameter = value;
                m_profile.WriteValue(m_sDriverID, "ApertureDiameter", m_dApertureDiameter.ToString());
            }
        }

        public double ApertureArea
        {
            get
            {
                return m_dApertureArea;
            }

            set
            {
                // Exclusive bounds: 0 and 10000 are rejected.
                if ((value <= 0) || (value >= 10000))
                {
                    throw new DriverInvalidValueException("Aperture area must be greater than 0 and less than 10000 square meters.");
                }

                m_dApertureArea = value;
                m_profile.WriteValue(m_sDriverID, "ApertureArea", m_dApertureArea.ToString());
            }
        }

        public double FocalLength
        {
            get
            {
                return m_dFocalLength;
            }

            set
            {
                // Exclusive bounds: 0 and 10000 are rejected.
                if ((value <= 0) || (value >= 10000))
                {
                    throw new DriverInvalidValueException("Focal length must be greater than 0 less than 10000 meters.");
                }

                m_dFocalLength = value;
                m_profile.WriteValue(m_sDriverID, "FocalLength", m_dFocalLength.ToString());
            }
        }

        public string FirstDefaultAlignmentStarKey
        {
            get
            {
                return m_sFirstDefaultAlignmentStarKey;
            }

            set
            {
                m_sFirstDefaultAlignmentStarKey = value;
                m_profile.WriteValue(m_sDriverID, "FirstDefaultAlignmentStarKey", m_sFirstDefaultAlignmentStarKey);
            }
        }

        public string SecondDefaultAlignmentStarKey
        {
            get
            {
                return m_sSecondDefaultAlignmentStarKey;
            }

            set
            {
                m_sSecondDefaultAlignmentStarKey = value;
                m_profile.WriteValue(m_sDriverID, "SecondDefaultAlignmentStarKey", m_sSecondDefaultAlignmentStarKey);
            }
        }

        /// <summary>
        /// Read the device configuration from the ASCOM Profile store
        /// </summary>
        public void Load()
        {
            // Each value is read as a string. An empty stored value falls back to the current
            // field, which the TryParse calls below then parse back to the same value.
            m_sName = LoadIfNotEmpty("Name", m_sName);
            m_sDescription = LoadIfNotEmpty("Description", m_sDescription);
            // If the stored text cannot be parsed, TryParse writes 0 (or false for the bools)
            // instead of keeping the default. For example, a stored "abc" for ApertureDiameter
            // yields 0, which the setter would have refused.
            double.TryParse(LoadIfNotEmpty("ApertureDiameter", m_dApertureDiameter.ToString()), out m_dApertureDiameter);
            double.TryParse(LoadIfNotEmpty("ApertureArea", m_dApertureArea.ToString()), out m_dApertureArea);
            double.TryParse(LoadIfNotEmpty("FocalLength", m_dFocalLength.ToString()), out m_dFocalLength);
            int.TryParse(LoadIfNotEmpty("AlignmentMode", m_iAlignmentMode.ToString()), out m_iAlignmentMode);

            m_sInterfaceType = LoadIfNotEmpty("InterfaceType", m_sInterfaceType);
            int.TryParse(LoadIfNotEmpty("AzimuthTicks", m_iAzimuthTicks.ToString()), out m_iAzimuthTicks);
            int.TryParse(LoadIfNotEmpty("AltitudeTicks", m_iAltitudeTicks.ToString()), out m_iAltitudeTicks);
            bool.TryParse(LoadIfNotEmpty("ReverseAltTicks", m_bReverseAltitudeTicks.ToString()), out m_bReverseAltitudeTicks);
            bool.TryParse(LoadIfNotEmpty("ReverseAzTicks", m_bReverseAzimuthTicks.ToString()), out m_bReverseAzimuthTicks);

            m_sPort = LoadIfNotEmpty("Port", m_sPort);

            double.TryParse(LoadIfNotEmpty("SiteLatitude", m_dSiteLatitude.ToString()), out m_dSiteLatitude);
            double.TryParse(LoadIfNotEmpty("SiteLongitude", m_dSiteLongitude.ToString()), out m_dSiteLongitude);
            double.TryParse(LoadIfNotEmpty("SiteElevation", m_dSiteElevation.ToString()), out m_dSiteElevation);

            m_sFirstDefaultAlignmentStarKey = LoadIfNotEmpty("FirstDefaultAlignmentStarKey", m_sFirstDefaultAlignmentStarKey);
            m_sSecondDefaultAlignmentStarKey = LoadIfNotEmpty("SecondDefaultAlignmentStarKey", m_sSecondDefaultAlignmentStarKey);
        }

        /// <summary>
        /// Writes every field, including InterfaceType, under the same keys that Load reads.
        /// </summary>
        public void Save()
        {
            m_profile.WriteValue(m_sDriverID, "Name", m_sName);
            m_profile.WriteValue(m_sDriverID, "Description", m_sDescription);
            m_profile.WriteValue(m_sDriverID, "ApertureDiameter", m_dApertureDiameter.ToString());
            m_profile.WriteValue(m_sDriverID, "ApertureArea", m_dApertureArea.ToString());
            m_profile.WriteValue(m_sDriverID, "FocalLength", m_dFocalLength.ToString());
            m_profile.WriteValue(m_sDriverID, "AlignmentMode", m_iAlignmentMode.ToString());
            m_profile.WriteValue(m_sDriverID, "InterfaceType", m_sInterfaceType);

            m_profile.WriteValue(m_sDriverID, "AzimuthTicks", m_iAzimuthTicks.ToString());
            m_profile.WriteValue(m_sDriverID, "AltitudeTicks", m_iAltitudeTicks.ToString());
            m_profile.WriteValue(m_sDriverID, "ReverseAltTicks", m_bReverseAltitudeTicks.ToString());
            m_profile.WriteValue(m_sDriverID, "ReverseAzTicks", m_bReverseAzimuthTicks.ToString());

            m_profile.WriteValue(m_sDriverID, "Port", m_sPort);

            m_profile.WriteValue(m_sDriverID, "SiteLatitude", m_dSiteLatitude.ToString());
            m_profile.WriteValue(m_sDriverID, "SiteLongitude", m_dSiteLongitude.ToString());
            m_profile.WriteValue(m_sDriverID, "SiteElevation", m_dSiteElevation.ToString());

            m_profile.WriteValue(m_sDriverID, "FirstDefaultAlignmentStarKey", m_sFirstDefaultAlignmentStarKey);
            m_profile.WriteValue(m_sDriverID, "SecondDefaultAlignmentStarKey", m_sSecondDefaultAlignmentStarKey);
        }

        /// <summary>
        /// Returns this driver's profile value for a_sKey, or a_sDefaultValue when that value is
        /// the empty string.
        /// </summary>
        private string LoadIfNotEmpty(string a_sKey, string a_sDefaultValue)
        {
            string sReturnValue = m_profile.GetValue(m_sDriverID, a_sKey);
            if (sReturnValue == "")
            {
                sReturnValue = a_sDefaultValue;
            }

            return sReturnValue;
        }

        private Profile m_profile;
        private string m_sDriverID;

        // Saved settings
        private string m_sName = string.Empty;
        private string m_sDescription = string.Empty;
        /// <summary>
        /// Defaults in meters and square meters, used until a stored value replaces them.
        /// </summary>
        private double m_dApertureDiameter = 0.2;
        private double m_dApertureArea = 0.04;
        private double m_dFocalLength = 1.4;

        // Hardware interface settings
        private string m_sInterfaceType = ProtocolFactory.ProtocolNames[0];
        /// <summary>
        /// Default of 4000 ticks per axis, inside the 1 to 65535 range that the setters allow.
        /// </summary>
        private int m_iAzimuthTicks = 4000;
        private int m_iAltitudeTicks = 4000;
        private bool m_bReverseAltitudeTicks = false;
        private bool m_bReverseAzimuthTicks = false;

        // Port for hardware interface
        private string m_sPort = string.Empty;

        // Served by driver, not UI
        private double m_dSiteLatitude;
        /// <summary>
        /// Site values and alignment mode start at 0, and Load keeps 0 when nothing is stored,
        /// which passes every site range check.
        /// </summary>
        private double m_dSiteLongitude;
        private double m_dSiteElevation;
        private int m_iAlignmentMode;
        /// <summary>
        /// Star keys start empty, so LoadIfNotEmpty cannot tell an unset key from a stored empty
        /// one.
        /// </summary>
        private string m_sFirstDefaultAlignmentStarKey = "";
        private string m_sSecondDefaultAlignmentStarKey = "";
    }
}
