/*
 * Holds one alignment star as read-only data: its display text, right ascension and declination,
 * plus a point and label position for drawing it. Its key is built from the coordinates, so stars
 * are told apart by position, not by name.
 */
using System.Drawing;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// Summary description for AlignmentStar.
    /// </summary>
    public class AlignmentStar
    {
        public AlignmentStar(string a_sDisplayText, double a_dRightAscension, double a_dDeclination)
        {
            m_sDisplayText = a_sDisplayText;
            m_dRightAscension = a_dRightAscension;
            m_dDeclination = a_dDeclination;
            // The key joins both coordinates with a space, e.g. 5.5 and -8.2 give "5.5 -8.2", so
            // stars at equal coordinates share a key; number formatting follows the current
            // culture.
            m_sKey = m_dRightAscension.ToString() + " " + m_dDeclination.ToString();
            m_location = new Point(0, 0);
            m_labelPosition = ELabelPosition.TopLeft;
        }

        /// <summary>
        /// Chains to the three-value constructor first, so the key is built before the default
        /// origin and TopLeft are replaced.
        /// </summary>
        public AlignmentStar(string a_sDisplayText, double a_dRightAscension, double a_dDeclination, Point a_location, ELabelPosition a_labelPosition) : this(a_sDisplayText, a_dRightAscension, a_dDeclination)
        {
            m_location = a_location;
            m_labelPosition = a_labelPosition;
        }

        public string Key { get { return m_sKey; } }
        public string DisplayText { get { return m_sDisplayText; } }
        public double RightAscension { get { return m_dRightAscension; } }
        public double Declination { get { return m_dDeclination; } }
        public Point Location { get { return m_location; } }
        public ELabelPosition LabelPosition { get { return m_labelPosition; } }

        // private variables
        private string m_sKey;
        private string m_sDisplayText;
        private double m_dRightAscension;
        private double m_dDeclination;
        private Point m_location;
        private ELabelPosition m_labelPosition;

    }
}
