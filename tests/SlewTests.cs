using System;
using System.Windows.Forms;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class SlewTests
    {
        [Fact]
        public void PushToSlewShowsTheTicksToGoUntilItEnds()
        {
            Sky.Profile();
            using (Box box = new Box(0, Sky.ReferenceAltitude))
            {
                Telescope telescope = Sky.Connect(box);
                Sky.PointAt(box, Sky.Procyon);
                Sky.AssertReads(telescope, Sky.Procyon);

                telescope.SlewToCoordinatesAsync(Sky.Hours(Sky.Capella), Sky.Degrees(Sky.Capella));
                Form window = SlewingWindow();
                Assert.True(telescope.Slewing);
                AssertToGo(window, Math.Abs(Sky.AzimuthCounts(Sky.Capella) - Sky.AzimuthCounts(Sky.Procyon)),
                                   Math.Abs(Sky.AltitudeCounts(Sky.Capella) - Sky.AltitudeCounts(Sky.Procyon)));

                // The user pushes the telescope most of the way
                box.Move(Sky.AzimuthCounts(Sky.Capella) - 30, Sky.AltitudeCounts(Sky.Capella) + 12);
                AssertToGo(window, 30, 12);
                Assert.Throws<InvalidCommandException>(() => telescope.SyncToCoordinates(Sky.Hours(Sky.Capella), Sky.Degrees(Sky.Capella)));

                telescope.AbortSlew();
                Assert.False(window.Visible);
                Assert.False(telescope.Slewing);

                // The next slew shows the same window; its close box ends that slew
                telescope.SlewToTargetAsync();
                Assert.Same(window, SlewingWindow());
                Assert.True(telescope.Slewing);
                window.Close();
                Sky.WaitUntil(() => !window.Visible);
                Assert.False(telescope.Slewing);
                Assert.False(window.IsDisposed);

                // A synchronous slew after the asynchronous ones follows the pushes too, and
                // returns when the window's button is pressed. The checks run in the window's
                // modal loop, so only their outcome is asserted here.
                bool bFollowed = false;
                using (new Ui(f =>
                {
                    try
                    {
                        box.Move(Sky.AzimuthCounts(Sky.Sirius) + 40, Sky.AltitudeCounts(Sky.Sirius) - 25);
                        AssertToGo(f, 40, 25);
                        bFollowed = telescope.Slewing;
                    }
                    finally
                    {
                        Ui.Press(f, "Stop Slewing");
                    }
                }))
                {
                    telescope.SlewToCoordinates(Sky.Hours(Sky.Sirius), Sky.Degrees(Sky.Sirius));
                }
                Assert.True(bFollowed);
                Assert.False(telescope.Slewing);
                telescope.Connected = false;
            }
        }

        [Fact]
        public void ASlewNeedsAValidTarget()
        {
            Profiles.Reset();
            Telescope telescope = new Telescope();
            Assert.Throws<DriverValueNotSetException>(() => telescope.SlewToTarget());
            Assert.Throws<DriverInvalidValueException>(() => telescope.SlewToCoordinatesAsync(24.0, 10.0));
            Assert.Throws<DriverInvalidValueException>(() => telescope.TargetDeclination = -90.5);
            Assert.False(telescope.Slewing);
        }

        private static Form SlewingWindow()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is SlewingFeedbackForm && form.Visible)
                {
                    return form;
                }
            }
            throw new Xunit.Sdk.XunitException("The slewing window is not shown");
        }

        /// <summary>
        /// Checks, once the 100 ms updates have reached the window, that it shows the ticks to go
        /// on each axis, to within two ticks.
        /// </summary>
        private static void AssertToGo(Form a_window, int a_iAzimuth, int a_iAltitude)
        {
            Label az = Ui.Find<Label>(a_window, "azTicksLabel");
            Label alt = Ui.Find<Label>(a_window, "altTicksLabel");
            Sky.WaitUntil(() => Math.Abs(int.Parse(az.Text) - a_iAzimuth) <= 2 && Math.Abs(int.Parse(alt.Text) - a_iAltitude) <= 2);
            Assert.InRange(int.Parse(az.Text), a_iAzimuth - 2, a_iAzimuth + 2);
            Assert.InRange(int.Parse(alt.Text), a_iAltitude - 2, a_iAltitude + 2);
        }
    }
}
