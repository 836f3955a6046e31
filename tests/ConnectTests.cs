/*
 * Connection tests drive the Telescope against a Box whose encoder counts they set. The dialogs
 * the connect shows are answered by a Ui whose handlers take the dialogs in order, so Seen[i] is
 * the text of the dialog the i-th handler answered. Each test first writes the profile with
 * Sky.Profile so the driver talks to the Box on its port. The tests then check where the driver
 * reads the sky to be, how cancel and a missing box leave it, and that a disconnect closes the
 * serial port.
 */
using System.Windows.Forms;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void TwoStarAlignmentMakesThePositionFollowTheEncoders()
        {
            Sky.Profile();
            using (Box box = new Box(0, Sky.ReferenceAltitude))
            {
                Telescope telescope = new Telescope();
                // The first two handlers answer the two positioning steps, the second after
                // lowering the altitude count by 100 ticks, which raises the tube. The third
                // presses OK before any star is picked, so the warning it brings up is answered by
                // the fourth handler before Sirius is chosen on the same dialog; the fifth takes
                // Capella.
                Ui ui = new Ui(f => Ui.Press(f, "OK"),
                               f => { box.Move(0, Sky.ReferenceAltitude - 100); Ui.Press(f, "OK"); },
                               f => { Ui.Press(f, "OK"); Sky.Choose(box, Sky.Sirius, "Canis Major")(f); },
                               f => Ui.Press(f, "OK"),
                               Sky.Choose(box, Sky.Capella, "Auriga"));
                using (ui)
                {
                    telescope.Connected = true;
                }
                Assert.True(telescope.Connected);
                // While connected, opening the setup window is refused with an exception.
                Assert.Throws<System.Exception>(() => telescope.SetupDialog());
                Assert.Contains("first alignment star", ui.Seen[2]);
                Assert.Contains("Please choose the alignment star", ui.Seen[3]);
                Assert.Contains("second alignment star", ui.Seen[4]);

                // Procyon was not an alignment star, so reading it correctly shows the two-star
                // model maps other pointings, not only the stars it was fitted on.
                Sky.PointAt(box, Sky.Procyon);
                Sky.AssertReads(telescope, Sky.Procyon);
                Assert.InRange(telescope.Altitude, -90, 90);
                Assert.InRange(telescope.Azimuth, 0, 360);

                Sky.PointAt(box, Sky.Capella);
                Sky.AssertReads(telescope, Sky.Capella);
                telescope.Connected = false;
            }
        }

        [Theory]
        // Only the upward search finds the altitude correction
        [InlineData(40)]
        // Both searches find one, and the smaller is taken
        [InlineData(-40)]
        public void AlignmentCorrectsAnAltitudeReferenceThatIsOff(int a_iReferenceError)
        {
            Sky.Profile();
            using (Box box = new Box(0, Sky.ReferenceAltitude))
            {
                // Sky.Connect starts the positioning steps from the reference altitude plus the
                // error, so the alignment must work out that offset for Procyon to read right.
                Telescope telescope = Sky.Connect(box, a_iReferenceError);
                Sky.PointAt(box, Sky.Procyon);
                Sky.AssertReads(telescope, Sky.Procyon);
                telescope.Connected = false;
            }
        }

        [Fact]
        public void CancelInAStepLeavesTheDriverDisconnectedWithThePortClosed()
        {
            Sky.Profile();
            using (Box box = new Box(0, Sky.ReferenceAltitude))
            {
                Telescope telescope = new Telescope();
                using (new Ui(f => Ui.Press(f, "OK"), f => Ui.Press(f, "Cancel")))
                {
                    // Cancel in the second positioning step surfaces as
                    // ConnectionCanceledException from the Connected setter.
                    Assert.Throws<ConnectionCanceledException>(() => telescope.Connected = true);
                }
                Assert.False(telescope.Connected);
                // The protocol object is reached through reflection, so its own Connected shows
                // the serial port was closed too.
                Assert.False(Comm(telescope).Connected);
                Assert.Throws<NotConnectedException>(() => telescope.RightAscension);
            }
        }

        [Fact]
        public void ABoxThatIsNotThereLeavesTheDriverDisconnected()
        {
            Sky.Profile();
            Telescope telescope = new Telescope();
            // No Box is created here, so nothing answers on the profile's port.
            Assert.Throws<SerialConnectionFailedException>(() => telescope.Connected = true);
            Assert.False(telescope.Connected);
        }

        [Fact]
        public void SyncMakesThePresentPointingReadAsTheStar()
        {
            Sky.Profile();
            using (Box box = new Box(0, Sky.ReferenceAltitude))
            {
                Telescope telescope = Sky.Connect(box);
                // The 25 and -20 tick offsets put the encoders off the star; the sync that follows
                // must make this off pointing read as Procyon.
                Sky.PointAt(box, Sky.Procyon, 25, -20);
                telescope.SyncToCoordinates(Sky.Hours(Sky.Procyon), Sky.Degrees(Sky.Procyon));
                Sky.AssertReads(telescope, Sky.Procyon);

                // A correction across the encoder's zero
                Sky.PointAt(box, Sky.Sadalmelik, -8, 20);
                // Sadalmelik's azimuth counts come to (5.7848 + 0.5) × 4000 / 2π ≈ 4001, one past
                // a full turn, so the -8 tick error puts the box on the other side of the
                // encoder's zero from the star.
                telescope.SyncToCoordinates(Sky.Hours(Sky.Sadalmelik), Sky.Degrees(Sky.Sadalmelik));
                Sky.AssertReads(telescope, Sky.Sadalmelik);
                telescope.Connected = false;
            }
        }

        [Fact]
        public void DisconnectClosesThePortAndTheNextConnectAlignsAfreshOnTheSavedStars()
        {
            Sky.Profile();
            using (Box box = new Box(0, Sky.ReferenceAltitude))
            {
                Telescope telescope = Sky.Connect(box);
                Sky.PointAt(box, Sky.Procyon, 25, -20);
                telescope.SyncToCoordinates(Sky.Hours(Sky.Procyon), Sky.Degrees(Sky.Procyon));
                telescope.Connected = false;
                Assert.False(Comm(telescope).Connected);
                Assert.Throws<NotConnectedException>(() => telescope.Declination);

                // With true, each star dialog is only confirmed, so the alignment uses Sirius and
                // Capella as kept from the first connect.
                Sky.Align(box, telescope, true);
                Sky.PointAt(box, Sky.Procyon);
                // Exact pointing at Procyon reads within three ticks, while the earlier sync was a
                // 25 and -20 tick correction, so the new alignment did not carry that correction
                // over.
                Sky.AssertReads(telescope, Sky.Procyon);
                telescope.Connected = false;
            }
        }

        /// <summary>
        /// Reads the Telescope's private m_encoderDscDevice field and that object's m_comm field by
        /// reflection, so it breaks if either field is renamed; tests use it to see the protocol
        /// object's state and type.
        /// </summary>
        internal static ICommProtocol Comm(Telescope a_telescope)
        {
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            object device = typeof(Telescope).GetField("m_encoderDscDevice", flags).GetValue(a_telescope);
            return (ICommProtocol)typeof(EncoderDscDevice).GetField("m_comm", flags).GetValue(device);
        }
    }
}
