/*
 * Exercises each encoder-box protocol the factory hands out against a Box: connecting, setting the
 * resolutions, reading the two counts, refusing a port change while connected and failing once
 * disconnected. Other tests cover connecting where no box answers, a reply in the wrong form, and
 * the factory's list of names.
 */
using System;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// The third value is the command the Box must receive after SetResolutions; null marks the
        /// two protocols for which the test does not wait for one.
        /// </summary>
        [Theory]
        [InlineData("J. Doe's Digital Setting Circles", typeof(EkBoxProtocol), "resolutions az=8192 alt=4000")]
        [InlineData("Software Bisque BBox", typeof(BBoxProtocol), "resolutions az=8192 alt=4000")]
        [InlineData("JMI NGC-MAX", typeof(NgcMaxProtocol), null)]
        [InlineData("Orion Intelliscope", typeof(IntelliscopeProtocol), null)]
        [InlineData("Nova Astro Micro-Guider 5", typeof(MicroGuiderProtocol), "resolutions az=8192 alt=4000")]
        public void EachBoxSetsResolutionsAndReadsTheCounts(string a_sInterfaceType, Type a_type, string a_sResolutions)
        {
            // The Box starts at azimuth 1234 and altitude 567, the counts the first read must
            // return.
            using (Box box = new Box(1234, 567))
            {
                ICommProtocol protocol = ProtocolFactory.GetProtocol(a_sInterfaceType);
                Assert.IsType(a_type, protocol);
                protocol.Port = Box.Port;
                protocol.Connected = true;
                protocol.SetResolutions(8192, 4000);
                if (a_sResolutions != null)
                {
                    // Blocks until the Box has received the resolution command.
                    box.WaitFor(a_sResolutions);
                }

                int az, alt;
                protocol.GetTicks(out az, out alt);
                Assert.Equal(new[] { 1234, 567 }, new[] { az, alt });

                box.Move(3001, 42);
                protocol.GetTicks(out az, out alt);
                Assert.Equal(new[] { 3001, 42 }, new[] { az, alt });

                // The port cannot be changed while connected.
                Assert.Throws<Exception>(() => protocol.Port = "COM7");
                protocol.Connected = false;
                Assert.Throws<SerialNotConnectedException>(() => protocol.GetTicks(out az, out alt));
            }
        }

        [Theory]
        [InlineData("J. Doe's Digital Setting Circles")]
        [InlineData("Software Bisque BBox")]
        [InlineData("JMI NGC-MAX")]
        [InlineData("Orion Intelliscope")]
        [InlineData("Nova Astro Micro-Guider III")]
        public void ConnectingWithoutABoxFails(string a_sInterfaceType)
        {
            // The first attempt is made before any port is set, the second on a port where no box
            // answers; both must leave the protocol disconnected.
            ICommProtocol protocol = ProtocolFactory.GetProtocol(a_sInterfaceType);
            Assert.Throws<SerialConnectionFailedException>(() => protocol.Connected = true);
            protocol.Port = "COM98";
            Assert.Throws<SerialConnectionFailedException>(() => protocol.Connected = true);
            Assert.False(protocol.Connected);
        }

        [Fact]
        public void ABadReplyDropsTheConnection()
        {
            // Six digits do not fit the reply's pattern
            using (Box box = new Box(123456, 0))
            {
                ICommProtocol protocol = ProtocolFactory.GetProtocol("JMI NGC-MAX");
                protocol.Port = Box.Port;
                protocol.Connected = true;
                int az, alt;
                Assert.Throws<SerialCommandFailedException>(() => protocol.GetTicks(out az, out alt));
                // After the failed read the protocol has dropped its connection.
                Assert.False(protocol.Connected);
            }
        }

        [Fact]
        public void FactoryHandsEveryListedNameItsClassAndRefusesOthers()
        {
            // Each name in ProtocolNames must give a protocol, and a name not listed throws.
            foreach (string sName in ProtocolFactory.ProtocolNames)
            {
                Assert.NotNull(ProtocolFactory.GetProtocol(sName));
            }
            Assert.Throws<Exception>(() => ProtocolFactory.GetProtocol("Sitech"));
        }
    }
}
