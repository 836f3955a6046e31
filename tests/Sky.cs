using System;
using System.Windows.Forms;

namespace ASCOM.EncoderDsc.Tests
{
    /// <summary>
    /// A push-to telescope on the encoder box stand-in, 4000 ticks a turn on each axis, whose
    /// encoders turn with right ascension and declination. Its reference position reads altitude
    /// 1000, and raising the tube lowers that count.
    /// </summary>
    internal static class Sky
    {
        public const int Ticks = 4000;
        public const int ReferenceAltitude = 1000;

        // Alignment stars and a third known star, right ascension and declination in radians
        public static readonly double[] Sirius = { 1.767793094, -0.2917511770 };
        public static readonly double[] Capella = { 1.3818208020, 0.8028175190 };
        public static readonly double[] Procyon = { 2.0040815860, 0.0911934530 };
        // Its azimuth counts lie just past the encoder's zero
        public static readonly double[] Sadalmelik = { 5.784821066, -0.0055802053 };

        public static int AzimuthCounts(double[] a_star)
        {
            return EncoderDscAppHelper.NormalizeTicks((int)Math.Round((a_star[0] + 0.5) * Ticks / (2 * Math.PI)), Ticks);
        }

        public static int AltitudeCounts(double[] a_star)
        {
            return EncoderDscAppHelper.NormalizeTicks(ReferenceAltitude - (int)Math.Round(a_star[1] * Ticks / (2 * Math.PI)), Ticks);
        }

        public static void PointAt(Box a_box, double[] a_star, int a_iAzError = 0, int a_iAltError = 0)
        {
            a_box.Move(AzimuthCounts(a_star) + a_iAzError, AltitudeCounts(a_star) + a_iAltError);
        }

        public static void Profile()
        {
            Profiles.Reset("InterfaceType", "JMI NGC-MAX", "Port", Box.Port,
                "AzimuthTicks", Ticks.ToString(), "AltitudeTicks", Ticks.ToString());
        }

        /// <summary>
        /// Answers an alignment star dialog: points the telescope at the star, chooses it from
        /// its chart's list (unless it is preselected) and presses OK.
        /// </summary>
        public static Action<Form> Choose(Box a_box, double[] a_star, string a_sChart)
        {
            return f =>
            {
                PointAt(a_box, a_star);
                if (a_sChart != null)
                {
                    Ui.Find<ComboBox>(f, "chartCombo").SelectedItem = a_sChart;
                    Ui.Find<ListBox>(f, "starListBox").SelectedIndex = 0;
                }
                Ui.Press(f, "OK");
            };
        }

        /// <summary>
        /// Connects with the two positioning steps and Sirius and Capella as alignment stars.
        /// </summary>
        public static Telescope Connect(Box a_box, int a_iReferenceError = 0)
        {
            Telescope telescope = new Telescope();
            Align(a_box, telescope, false, a_iReferenceError);
            return telescope;
        }

        /// <summary>
        /// Connects the telescope from its reference position, or from one that many ticks off it
        /// in altitude; with the stars preselected, each star dialog is only confirmed.
        /// </summary>
        public static void Align(Box a_box, Telescope a_telescope, bool a_bStarsPreselected, int a_iReferenceError = 0)
        {
            a_box.Move(0, ReferenceAltitude + a_iReferenceError);
            using (new Ui(f => Ui.Press(f, "OK"),
                          f => { a_box.Move(0, ReferenceAltitude + a_iReferenceError - 100); Ui.Press(f, "OK"); },
                          Choose(a_box, Sirius, a_bStarsPreselected ? null : "Canis Major"),
                          Choose(a_box, Capella, a_bStarsPreselected ? null : "Auriga")))
            {
                a_telescope.Connected = true;
            }
        }

        public static double Hours(double[] a_star)
        {
            return a_star[0] * 12 / Math.PI;
        }

        public static double Degrees(double[] a_star)
        {
            return a_star[1] * 180 / Math.PI;
        }

        /// <summary>
        /// Lets the driver's 100 ms position updates run, with the window messages handled, until
        /// the condition holds or five seconds have passed.
        /// </summary>
        public static void WaitUntil(Func<bool> a_condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!a_condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Checks that the telescope reads the star's position, to within three ticks.
        /// </summary>
        public static void AssertReads(Telescope a_telescope, double[] a_star)
        {
            WaitUntil(() => Math.Abs(a_telescope.RightAscension - Hours(a_star)) < RaTolerance
                         && Math.Abs(a_telescope.Declination - Degrees(a_star)) < DecTolerance);
            Xunit.Assert.Equal(Hours(a_star), a_telescope.RightAscension, RaTolerance);
            Xunit.Assert.Equal(Degrees(a_star), a_telescope.Declination, DecTolerance);
        }

        // Three ticks of 4000 a turn, in hours and in degrees
        private const double RaTolerance = 0.018;
        private const double DecTolerance = 0.27;
    }
}
