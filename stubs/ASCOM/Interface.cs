// Stand-in for the ASCOM Platform: the telescope interface and the types that its members use.
using System;
using System.Collections;

namespace ASCOM.Interface
{
    public enum TelescopeAxes
    {
        axisPrimary = 0,
        axisSecondary = 1,
        axisTertiary = 2
    }

    public enum DriveRates
    {
        driveSidereal = 0,
        driveLunar = 1,
        driveSolar = 2,
        driveKing = 3
    }

    /// <summary>
    /// In the order of the setup window's mount list, which stores the list index.
    /// </summary>
    public enum AlignmentModes
    {
        algAltAz = 0,
        algPolar = 1,
        algGermanPolar = 2
    }

    public enum PierSide
    {
        pierUnknown = -1,
        pierEast = 0,
        pierWest = 1
    }

    public enum GuideDirections
    {
        guideNorth = 0,
        guideSouth = 1,
        guideEast = 2,
        guideWest = 3
    }

    public enum EquatorialCoordinateType
    {
        equOther = 0,
        equLocalTopocentric = 1,
        equJ2000 = 2,
        equJ2050 = 3,
        equB1950 = 4
    }

    public interface IRate
    {
        double Minimum { get; set; }
        double Maximum { get; set; }
    }

    public interface IAxisRates : IEnumerable
    {
        int Count { get; }
        IRate this[int Index] { get; }
    }

    public interface ITrackingRates : IEnumerable
    {
        int Count { get; }
        DriveRates this[int Index] { get; }
    }

    public interface ITelescope
    {
        void AbortSlew();
        AlignmentModes AlignmentMode { get; }
        double Altitude { get; }
        double ApertureArea { get; }
        double ApertureDiameter { get; }
        bool AtHome { get; }
        bool AtPark { get; }
        IAxisRates AxisRates(TelescopeAxes Axis);
        double Azimuth { get; }
        bool CanFindHome { get; }
        bool CanMoveAxis(TelescopeAxes Axis);
        bool CanPark { get; }
        bool CanPulseGuide { get; }
        bool CanSetDeclinationRate { get; }
        bool CanSetGuideRates { get; }
        bool CanSetPark { get; }
        bool CanSetPierSide { get; }
        bool CanSetRightAscensionRate { get; }
        bool CanSetTracking { get; }
        bool CanSlew { get; }
        bool CanSlewAltAz { get; }
        bool CanSlewAltAzAsync { get; }
        bool CanSlewAsync { get; }
        bool CanSync { get; }
        bool CanSyncAltAz { get; }
        bool CanUnpark { get; }
        void CommandBlind(string Command, bool Raw);
        void CommandBlind(string Command);
        bool CommandBool(string Command, bool Raw);
        bool CommandBool(string Command);
        string CommandString(string Command, bool Raw);
        string CommandString(string Command);
        bool Connected { get; set; }
        double Declination { get; }
        double DeclinationRate { get; set; }
        string Description { get; }
        PierSide DestinationSideOfPier(double RightAscension, double Declination);
        bool DoesRefraction { get; set; }
        string DriverInfo { get; }
        string DriverVersion { get; }
        EquatorialCoordinateType EquatorialSystem { get; }
        void FindHome();
        double FocalLength { get; }
        double GuideRateDeclination { get; set; }
        double GuideRateRightAscension { get; set; }
        short InterfaceVersion { get; }
        bool IsPulseGuiding { get; }
        void MoveAxis(TelescopeAxes Axis, double Rate);
        string Name { get; }
        void Park();
        void PulseGuide(GuideDirections Direction, int Duration);
        double RightAscension { get; }
        double RightAscensionRate { get; set; }
        void SetPark();
        void SetupDialog();
        PierSide SideOfPier { get; set; }
        double SiderealTime { get; }
        double SiteElevation { get; set; }
        double SiteLatitude { get; set; }
        double SiteLongitude { get; set; }
        short SlewSettleTime { get; set; }
        void SlewToAltAz(double Azimuth, double Altitude);
        void SlewToAltAzAsync(double Azimuth, double Altitude);
        void SlewToCoordinates(double RightAscension, double Declination);
        void SlewToCoordinatesAsync(double RightAscension, double Declination);
        void SlewToTarget();
        void SlewToTargetAsync();
        bool Slewing { get; }
        void SyncToAltAz(double Azimuth, double Altitude);
        void SyncToCoordinates(double RightAscension, double Declination);
        void SyncToTarget();
        double TargetDeclination { get; set; }
        double TargetRightAscension { get; set; }
        bool Tracking { get; set; }
        DriveRates TrackingRate { get; set; }
        ITrackingRates TrackingRates { get; }
        DateTime UTCDate { get; set; }
        void Unpark();
    }
}
