/*
 * Exposes an ASCOM Telescope driver, interface version 2, through COM. Telescope owns one
 * EncoderDscDevice and forwards connection, positions, sidereal time, target coordinates, slew,
 * sync and setup to it, while optics, name and site values come from that device's Settings.
 * Capabilities it lacks report false, and the matching members throw not-implemented exceptions.
 * The static register functions run during COM registration to add or remove the driver's ASCOM
 * profile entry. Rate, AxisRates and TrackingRates are the collection objects that ITelescope
 * hands back, and their indexers are 1-based.
 */
using System;
using System.Runtime.InteropServices;
using ASCOM.Utilities;
using ASCOM.Interface;
using System.ComponentModel;

namespace ASCOM.EncoderDsc
{
	/// <summary>
	/// ASCOM Telescope2 Driver for ASCOM.EncoderDsc.
	/// </summary>
	[Guid("8747c8f8-97f1-492e-8bd2-a7f1a1bd513c")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Telescope : ITelescope
	{
		/// <summary>
		/// Profile key under which the driver is registered; it is also passed to the device.
		/// </summary>
		private static string s_csDriverID = "ASCOM.EncoderDsc.Telescope";
		
		private static string s_csDriverDescription = "Tangent-Compatible Digital Setting Circles";

		private EncoderDscDevice m_encoderDscDevice;

		/// <summary>
		/// One rate list per axis, filled in the constructor.
		/// </summary>
		private AxisRates[] m_AxisRates;
		private TrackingRates m_TrackingRates;

		//
		// Constructor - Must be public for COM registration!
		//
		public Telescope()
		{
			// Created with the driver ID; every position, target and connection member below reads
			// or writes this one instance.
			m_encoderDscDevice = new EncoderDscDevice(s_csDriverID);

			m_AxisRates = new AxisRates[3];
			m_AxisRates[0] = new AxisRates(TelescopeAxes.axisPrimary);
			m_AxisRates[1] = new AxisRates(TelescopeAxes.axisSecondary);
			m_AxisRates[2] = new AxisRates(TelescopeAxes.axisTertiary);

			m_TrackingRates = new TrackingRates();
		}

		#region Common properties and methods.

		// register or unregister driver for ASCOM
		private static void RegUnregASCOM(bool bRegister)
		{
			Profile P = new Profile();
			// DeviceType must be set before Register or Unregister so the entry is filed under
			// telescopes.
			P.DeviceType = "Telescope";

			if (bRegister)
			{
				P.Register(s_csDriverID, s_csDriverDescription);
			}
			else
			{
				P.Unregister(s_csDriverID);
			}

			try
			{
				// ReleaseComObject throws ArgumentException when its argument is not a COM
				// wrapper; any such failure is ignored so registration still completes.
				Marshal.ReleaseComObject(P);
			}
			catch (Exception)
			{
			}
			P = null;
		}

		/// <summary>
		/// Register the driver with the ASCOM Platform.
		/// This is harmless if the driver is already registered.
		/// </summary>
		[ComRegisterFunction]
		public static void RegisterASCOM(Type t)
		{
			// Runs when the assembly is registered for COM; the Type argument is ignored because
			// the driver ID is fixed.
			RegUnregASCOM(true);
		}

		/// <summary>
		/// Unregister the driver from the ASCOM Platform.
		/// This is harmless if the driver is already unregistered.
		/// </summary>
		[ComUnregisterFunction]
		public static void UnregisterASCOM(Type t)
		{
			RegUnregASCOM(false);
		}

		#endregion

		#region ITelescope Members
        //
		// Public properties and methods. ASCOM applications may use these members.
		//

		public void AbortSlew()
		{
			// Aborting only sets the device's Slewing flag to false.
			m_encoderDscDevice.Slewing = false;
		}

		public AlignmentModes AlignmentMode
		{
			get 
			{
				return m_encoderDscDevice.Settings.AlignmentMode; 
			}
		}

		public double Altitude			
		{
			get 
			{
				return m_encoderDscDevice.Altitude;
			}
		}

		public double ApertureArea		
		{
			get 
			{
				// Area of a circular aperture from the configured diameter: a diameter of 0.2
				// gives a radius of 0.1 and an area of about 0.0314, in the square of the
				// diameter's unit.
				double dRadius = m_encoderDscDevice.Settings.ApertureDiameter / 2.0;
				return Math.PI * dRadius * dRadius;
			}
		}

		public double ApertureDiameter	
		{
			get 
			{
				return m_encoderDscDevice.Settings.ApertureDiameter;
			}
		}

		public bool AtHome
		{
			get 
			{
				// There are no home or park positions, so these stay false, in line with
				// CanFindHome and CanPark.
				return false;
			}
		}	
		
		public bool AtPark				
		{
			get 
			{
				return false;
			}
		}

		public IAxisRates AxisRates(TelescopeAxes Axis)
		{
			// Returns a new AxisRates on each call; every axis has an empty rate list, so Count is
			// 0, consistent with CanMoveAxis returning false.
			return new AxisRates(Axis);
		}

		public double Azimuth			
		{
			get
			{
				return m_encoderDscDevice.Azimuth;
			}
		}
		
		public bool CanFindHome			
		{
			get 
			{
				return  false;
			}
		}

		public bool CanMoveAxis(TelescopeAxes Axis)
		{
			return false;
		}

		public bool CanPark				
		{
			get
			{
				return false;
			}
		}

		public bool CanPulseGuide		
		{
			get 
			{
				return false;
			}
		}

		public bool CanSetDeclinationRate
		{
			get
			{
				return false;
			}
		}
		
		public bool CanSetGuideRates	
		{
			get
			{
				return false;
			}
		}

		public bool CanSetPark			
		{
			get
			{
				return false;
			}
		}

		public bool CanSetPierSide	
		{
			get
			{
				return false;
			}
		}

		public bool CanSetRightAscensionRate
		{
			get
			{
				return false;
			}
		}

		public bool CanSetTracking		
		{
			get
			{
				return false;
			}
		}
		
		public bool CanSlew				
		{
			get
			{
				// Slewing and syncing by equatorial coordinates are the only motion capabilities
				// reported; the alt-az variants stay false and their methods throw.
				return true;
			}
		}
		
		public bool CanSlewAltAz		
		{
			get
			{
				return false;
			}
		}
		
		public bool CanSlewAltAzAsync	
		{
			get
			{
				return false;
			}
		}
		
		public bool CanSlewAsync		
		{
			get
			{
				return true;
			}
		}

		public bool CanSync				
		{
			get
			{
				return true;
			}
		}

		public bool CanSyncAltAz		
		{
			get
			{
				return false;
			}
		}

		public bool CanUnpark			
		{
			get
			{
				return false;
			}
		}

		public void CommandBlind(string Command, bool Raw)
		{
			// Raw command passthrough is not offered; all six Command overloads throw
			// MethodNotImplementedException.
			throw new MethodNotImplementedException("CommandBlind");
		}

		public void CommandBlind(string Command)
		{
			throw new MethodNotImplementedException("CommandBlind");
		}

		public bool CommandBool(string Command, bool Raw)
		{
			throw new MethodNotImplementedException("CommandBool");
		}

		public bool CommandBool(string Command)
		{
			throw new MethodNotImplementedException("CommandBool");
		}

		public string CommandString(string Command, bool Raw)
		{
			throw new MethodNotImplementedException("CommandString");
		}

		public string CommandString(string Command)
		{
			throw new MethodNotImplementedException("CommandString");
		}

		public bool Connected			
		{
			get 
			{
				return m_encoderDscDevice.Connected;
			}
			set 
			{
				// The value goes straight to the device with no catch here, so any connection
				// exception reaches the caller.
				m_encoderDscDevice.Connected = value;
			}
		}

		public double Declination		
		{
			get 
			{
				return m_encoderDscDevice.Declination;
			}
		}

		public double DeclinationRate	
		{
			get
			{
				// Reads as 0.0 since rate offsets are unsupported, and writes throw because
				// CanSetDeclinationRate is false.
				return 0.0;
			}
			set
			{
				throw new PropertyNotImplementedException("DeclinationRate", true);
			}
				
		}	

		public string Description		
		{
			get 
			{
				return m_encoderDscDevice.Settings.Description;
			}
		}

		public PierSide DestinationSideOfPier(double RightAscension, double Declination)
		{
			throw new MethodNotImplementedException("DestinationSideOfPier");
		}	

		public bool DoesRefraction		
		{
			get
			{
				return false;
			}
			set
			{
				throw new PropertyNotImplementedException("DoesRefraction", true);
			}
		}

		public string DriverInfo		
		{
			get 
			{
				return "Digital Setting Circles ASCOM Driver v1.0 Copyright 2012 by David Ixnovia.";
			}
		}

		public string DriverVersion		
		{
			get 
			{
				return "1.0";
			}
		}

		public EquatorialCoordinateType EquatorialSystem
		{
			get 
			{
				// Coordinates are reported as local topocentric rather than a fixed epoch.
				return EquatorialCoordinateType.equLocalTopocentric;
			}
		}

		public void FindHome()
		{
			throw new MethodNotImplementedException("FindHome");
		}

		public double FocalLength		
		{
			get
			{
				return m_encoderDscDevice.Settings.FocalLength;
			}
		}
	
		public double GuideRateDeclination
		{
			get
			{
				// Guide rates, pulse guiding, side of pier and slew settle time are unsupported,
				// so reads and writes throw; the bool argument marks whether the setter was the
				// accessor used.
				throw new PropertyNotImplementedException("GuideRateDeclination", false);
			}
			set
			{
				throw new PropertyNotImplementedException("GuideRateDeclination", true);
			}
		}

		public double GuideRateRightAscension
		{
			get
			{
				throw new PropertyNotImplementedException("GuideRateRightAscension", false);
			}
			set
			{
				throw new PropertyNotImplementedException("GuideRateRightAscension", true);
			}			
		}
        
		public short InterfaceVersion	
		{
			get
			{
				return 2;
			}
		}
        
		public bool IsPulseGuiding		
		{
			get
			{
				throw new PropertyNotImplementedException("IsPulseGuiding", false);
			}
		}

		public void MoveAxis(TelescopeAxes Axis, double Rate)
		{
			throw new MethodNotImplementedException("MoveAxis");
		}

		public string Name				
		{
			get 
			{
				return m_encoderDscDevice.Settings.Name;
			}
		}
		
		public void Park()
		{
			throw new MethodNotImplementedException("Park");
		}
		
		public void PulseGuide(GuideDirections Direction, int Duration)
		{
			throw new MethodNotImplementedException("PulseGuide");
		}
		
		public double RightAscension	
		{
			get 
			{
				return m_encoderDscDevice.RightAscension;
			}
		}
		
		public double RightAscensionRate
		{
			get
			{
				return 0.0;
			}
			set
			{
				throw new PropertyNotImplementedException("RightAscensionRate", true);
			}
		}

		public void SetPark()
		{
			throw new MethodNotImplementedException("SetPark");
		}
		
		public void SetupDialog()
		{
			m_encoderDscDevice.SetupDialog();
		}

		public PierSide SideOfPier		
		{
			get
			{
				throw new PropertyNotImplementedException("SideOfPier", false);
			}
			set
			{
				throw new PropertyNotImplementedException("SideOfPier", true);
			}

		}
        
		public double SiderealTime		
		{
			get
			{
				return m_encoderDscDevice.SiderealTime;
			}
		}

		public double SiteElevation		
		{
			get
			{
				return m_encoderDscDevice.Settings.SiteElevation;
			}
			set
			{
				// Site elevation, latitude and longitude are kept only in the device's Settings;
				// this class holds no copy.
				m_encoderDscDevice.Settings.SiteElevation = value;
			}

		}
        
		public double SiteLatitude		
		{
			get
			{
				return m_encoderDscDevice.Settings.SiteLatitude;
			}
			set
			{
				m_encoderDscDevice.Settings.SiteLatitude = value;
			}
		}

		public double SiteLongitude		
		{
			get
			{
				return m_encoderDscDevice.Settings.SiteLongitude;
			}
			set
			{
				m_encoderDscDevice.Settings.SiteLongitude = value;
			}
		}

		public short SlewSettleTime		
		{
			get
			{
				throw new PropertyNotImplementedException("SlewSettleTime", false);
			}
			set
			{
				throw new PropertyNotImplementedException("SlewSettleTime", true);
			}
		}
        
		public void SlewToAltAz(double Azimuth, double Altitude)
		{
			throw new MethodNotImplementedException("SlewToAltAz");
		}
        
		public void SlewToAltAzAsync(double Azimuth, double Altitude)
		{
			throw new MethodNotImplementedException("SlewToAltAzAsync");
		}
        
		public void SlewToCoordinates(double RightAscension, double Declination)
		{
			// Targets are stored on the device first because Slew takes no arguments; later reads
			// of TargetRightAscension and TargetDeclination return these values.
			m_encoderDscDevice.TargetRightAscension = RightAscension;
			m_encoderDscDevice.TargetDeclination = Declination;

			m_encoderDscDevice.Slew();
		}

		public void SlewToCoordinatesAsync(double RightAscension, double Declination)
		{
			m_encoderDscDevice.TargetRightAscension = RightAscension;
			m_encoderDscDevice.TargetDeclination = Declination;

			// Same steps as SlewToCoordinates, but the device's SlewAsync is called instead.
			m_encoderDscDevice.SlewAsync();
		}
        
		public void SlewToTarget()
		{
			// This driver uses pre-set coordinates registered by the client application
			m_encoderDscDevice.Slew();
		}
        
		public void SlewToTargetAsync()
		{
			// This driver uses pre-set coordinates registered by the client application
			m_encoderDscDevice.SlewAsync();
		}

		public bool Slewing				
		{
			get
			{
				return m_encoderDscDevice.Slewing;
			}
		}

		public void SyncToAltAz(double Azimuth, double Altitude)
		{
			throw new MethodNotImplementedException("SyncToAltAz");
		}

		public void SyncToCoordinates(double RightAscension, double Declination)
		{
			// The slewing check comes before the targets are written, so a rejected sync leaves
			// the previous targets in place.
			if (m_encoderDscDevice.Slewing)
			{
				throw new InvalidCommandException("Cannot sync while slewing.");
			}

			m_encoderDscDevice.TargetRightAscension = RightAscension;
			m_encoderDscDevice.TargetDeclination = Declination;

			m_encoderDscDevice.Sync();
		}

		public void SyncToTarget()
		{
			if (m_encoderDscDevice.Slewing)
			{
				throw new InvalidCommandException("Cannot sync while slewing.");
			}

			// Syncs on whatever targets the device already holds, set earlier through
			// TargetRightAscension and TargetDeclination.
			m_encoderDscDevice.Sync();
		}
        
		public double TargetDeclination
		{
			get
			{
				return m_encoderDscDevice.TargetDeclination;		
			}
			set
			{
				m_encoderDscDevice.TargetDeclination = value;			
			}
		}	

		public double TargetRightAscension
		{
			get
			{
				return m_encoderDscDevice.TargetRightAscension;
			}
			set
			{
				m_encoderDscDevice.TargetRightAscension = value;
			}
		}
        
		public bool Tracking
		{
			get
			{
				// Tracking always reports on and cannot be switched, matching CanSetTracking being
				// false.
				return true;
			}
			set
			{
				throw new PropertyNotImplementedException("Tracking", true);
			}
		}
        
		public DriveRates TrackingRate
		{
			// driveSidereal is 0, so the 1-based index 1 selects the collection's only element,
			// whose default value is also driveSidereal.
			get
			{
				//clone the only tracking rate
				return m_TrackingRates[(int)DriveRates.driveSidereal + 1];
			}
			// Only the single stored rate, driveSidereal, is accepted; any other value throws
			// DriverInvalidValueException, and nothing is stored either way.
			set
			{
				//we currently only support sidereal, so check whether we are setting the sidereal rate...
				if (value != m_TrackingRates[(int)DriveRates.driveSidereal + 1])
				{
					throw new DriverInvalidValueException("Invalid TrackingRate specified.");
				}

				//setting the sidereal rate is ok
			}
		}

		public ITrackingRates TrackingRates
		{
			get
			{
				return m_TrackingRates;
			}
		}

		public DateTime UTCDate			
		{
			get
			{
				// The date comes from the device, and the setter always throws.
				return m_encoderDscDevice.UTCDate;
			}
			set
			{
				throw new PropertyNotImplementedException("UTCDate", true);
			}
		}
        
		public void Unpark()
		{
			throw new MethodNotImplementedException("Unpark");
		}

		#endregion
	}

	[Guid("5ba31d72-4b99-4c12-8b51-5ba63664a251")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Rate : IRate
	{
		// private members
		private double m_dMaximum;
		private double m_dMinimum;

		// constructor (internal so that only the driver can create instances)
		internal Rate(double Minimum, double Maximum)
		{
			// Both bounds remain publicly writable after construction.
			m_dMaximum = Maximum;
			m_dMinimum = Minimum;
		}

		#region Rate Members

		public double Maximum
		{
			get 
			{
				return m_dMaximum;
			}
			set
			{
				m_dMaximum = value;
			}
		}

		public double Minimum
		{
			get 
			{
				return m_dMinimum;
			}
			set
			{
				m_dMinimum = value;
			}
		}

		#endregion
	}

	[Guid("3d2c0175-1f0e-4478-9afe-afb55971aa96")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AxisRates : IAxisRates, System.Collections.IEnumerable
	{
		// private members
		private TelescopeAxes m_Axis;
		private Rate[] m_Rates;

		// constructor (internal so that only the driver can create instances)
		internal AxisRates(TelescopeAxes Axis)
		{
			m_Axis = Axis;
			// Every listed axis gets an empty array, so Count is 0 and the enumerator yields
			// nothing.
			switch (Axis)
			{
				case TelescopeAxes.axisPrimary    :		
					m_Rates = new Rate[0];
					break;
				case TelescopeAxes.axisSecondary  :
					m_Rates = new Rate[0];
					break;
				case TelescopeAxes.axisTertiary   :	
					m_Rates = new Rate[0];
					break;
			}
		}

		#region IAxisRates Members

		public int Count
		{
			get 
			{
				return m_Rates.Length;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_Rates.GetEnumerator();
		}

		public IRate this[int Index]
		{
			get 
			{
				// ASCOM collections are 1-based, so Index 1 maps to element 0; with the empty
				// arrays built here, any index throws IndexOutOfRangeException.
				return m_Rates[Index - 1];
			}
		}

		#endregion
	}

	[Guid("382ed325-7815-42ac-ace7-2c33f83ff448")]
	[ClassInterface(ClassInterfaceType.None)]
	public class TrackingRates : ITrackingRates, System.Collections.IEnumerable
	{
		// private members
		private DriveRates[] m_TrackingRates;

		// constructor (internal so that only the driver can create instances)
		internal TrackingRates() 
		{
			// A one-element array whose value defaults to enum value 0, driveSidereal, the only
			// rate offered.
			m_TrackingRates = new DriveRates[1];		
		}

		#region ITrackingRates Members

		public int Count
		{
			get 
			{
				return m_TrackingRates.Length;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_TrackingRates.GetEnumerator();
		}

		public DriveRates this[int Index]
		{
			get 
			{
				// 1-based as in AxisRates: Index 1 returns the sole entry and any other index
				// throws.
				return m_TrackingRates[Index - 1];
			}
		}

		#endregion
	}
}
