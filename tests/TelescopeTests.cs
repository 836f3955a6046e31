/*
 * Checks what a Telescope reports without connecting: its name, aperture area, modes and
 * capabilities. It also covers the range checks on site values and tracking rate and the members
 * that throw not-implemented. Time must read while disconnected, but position is refused until
 * connected.
 */
using ASCOM.Interface;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class TelescopeTests
    {
        [Fact]
        public void CapabilitiesAndFactsAreReported()
        {
            Profiles.Reset("Name", "Dob", "ApertureDiameter", "0.2", "AlignmentMode", "0");
            ITelescope telescope = new Telescope();

            Assert.Equal("Dob", telescope.Name);
            // A diameter of 0.2 gives radius 0.1 and area π × 0.1² = π × 0.01.
            Assert.Equal(System.Math.PI * 0.01, telescope.ApertureArea, 9);
            // The profile's AlignmentMode of 0 reads as algAltAz.
            Assert.Equal(AlignmentModes.algAltAz, telescope.AlignmentMode);
            Assert.Equal(2, telescope.InterfaceVersion);
            Assert.Equal(EquatorialCoordinateType.equLocalTopocentric, telescope.EquatorialSystem);
            Assert.True(telescope.CanSlew && telescope.CanSlewAsync && telescope.CanSync);
            Assert.False(telescope.CanPark || telescope.CanSlewAltAz || telescope.CanSetTracking || telescope.CanMoveAxis(TelescopeAxes.axisPrimary));
            // Tracking reads true even though it cannot be set.
            Assert.True(telescope.Tracking);
            // There are no axis rates, since the axes cannot be moved, and there is one tracking
            // rate, sidereal.
            Assert.Equal(0, telescope.AxisRates(TelescopeAxes.axisSecondary).Count);
            Assert.Equal(1, telescope.TrackingRates.Count);
            Assert.Equal(DriveRates.driveSidereal, telescope.TrackingRate);
            Assert.False(telescope.Connected);
        }

        [Fact]
        public void SiteValuesAreSetWithRangeChecks()
        {
            Profiles.Reset();
            ITelescope telescope = new Telescope();
            telescope.SiteLongitude = -75.5;
            // A new Telescope reads the longitude back, so the setter writes it to the profile.
            Assert.Equal(-75.5, new Telescope().SiteLongitude);
            Assert.Throws<DriverInvalidValueException>(() => telescope.SiteLatitude = 90.5);
            Assert.Throws<DriverInvalidValueException>(() => telescope.SiteElevation = 10001);
            // Any rate other than sidereal is refused.
            Assert.Throws<DriverInvalidValueException>(() => telescope.TrackingRate = DriveRates.driveLunar);
        }

        [Fact]
        public void WhatTheDriverDoesNotOfferThrowsNotImplemented()
        {
            Profiles.Reset();
            ITelescope telescope = new Telescope();
            Assert.Contains("Park", Assert.Throws<MethodNotImplementedException>(() => telescope.Park()).Message);
            Assert.Throws<MethodNotImplementedException>(() => telescope.CommandBlind("x"));
            Assert.Throws<MethodNotImplementedException>(() => telescope.SyncToAltAz(10, 20));
            Assert.Throws<PropertyNotImplementedException>(() => telescope.SideOfPier);
            Assert.Throws<PropertyNotImplementedException>(() => telescope.Tracking = false);
            Assert.Throws<PropertyNotImplementedException>(() => telescope.UTCDate = System.DateTime.Now);
        }

        [Fact]
        public void TimeIsReadWhileDisconnectedButPositionIsRefused()
        {
            Profiles.Reset("SiteLongitude", "0");
            ITelescope telescope = new Telescope();
            // UTCDate must be within five seconds of the system clock.
            Assert.InRange((telescope.UTCDate - System.DateTime.UtcNow).TotalSeconds, -5, 5);
            // With longitude 0 the sidereal time must still fall in the 0 to 24 hour range.
            Assert.InRange(telescope.SiderealTime, 0, 24);
            Assert.Throws<NotConnectedException>(() => telescope.RightAscension);
            Assert.Throws<NotConnectedException>(() => telescope.Altitude);
        }
    }
}
