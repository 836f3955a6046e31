using System;
using ASCOM.Interface;

namespace ASCOM.EncoderDsc
{
    #region DriverInvalidValueException

    /// <summary>
    /// Exception for invalid value attribute access
    /// </summary>
    public class DriverInvalidValueException : DriverException
    {

        /// <summary>
        /// The hex literals do not fit in int, so unchecked is needed for the cast. Each exception
        /// type carries its own error number.
        /// </summary>
        public DriverInvalidValueException(string a_sMessage)
            : base(a_sMessage, unchecked((int) 0x80040405))
        {
        }
    }

    #endregion

    #region DriverValueNotSetException

    /// <summary>
    /// Exception for access to a value that has not been set
    /// </summary>
    public class DriverValueNotSetException : DriverException
    {
        public DriverValueNotSetException(string a_sMessage)
            : base(a_sMessage, unchecked((int) 0x80040403))
        {
        }
    }

    #endregion

    #region DriverMathException

    /// <summary>
    /// Exception for math errors
    /// </summary>
    public class DriverMathException : DriverException
    {
        /// <summary>
        /// Codes count down from ErrorCodes.DriverMax, one per type. A new type should take the
        /// next free number, so that codes stay distinct.
        /// </summary>
        public DriverMathException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 1)
        {
        }
    }

    #endregion

    #region ConnectionFailedException

    /// <summary>
    /// Exception for connection not established
    /// </summary>
    public class ConnectionFailedException : DriverException
    {
        public ConnectionFailedException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 2)
        {
        }
    }

    #endregion


    #region NotConnectedException

    /// <summary>
    /// Exception for connection not established
    /// </summary>
    public class NotConnectedException : DriverException
    {
        public NotConnectedException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 3)
        {
        }
    }

    #endregion

    #region ConnectionCanceledException

    /// <summary>
    /// Exception for connection canceled by the user
    /// </summary>
    public class ConnectionCanceledException : DriverException
    {
        public ConnectionCanceledException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 4)
        {
        }
    }

    #endregion

#region SerialConnectionFailedException

    /// <summary>
    /// Exception for serial connection
    /// </summary>
    public class SerialConnectionFailedException : DriverException
    {
        public SerialConnectionFailedException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 5)
        {
        }
    }

    #endregion

    #region SerialNotConnectedException

    /// <summary>
    /// Exception for serial port not connected
    /// </summary>
    public class SerialNotConnectedException : DriverException
    {
        public SerialNotConnectedException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 6)
        {
        }
    }

    #endregion

    #region SerialCommandFailedException

    /// <summary>
    /// Exception for a failed serial command
    /// </summary>
    public class SerialCommandFailedException : DriverException
    {
        public SerialCommandFailedException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 7)
        {
        }
    }

    #endregion

    #region InvalidCommandException

    /// <summary>
    /// Exception for invalid serial commands sent from driver
    /// </summary>
    public class InvalidCommandException : DriverException
    {
        public InvalidCommandException(string a_sMessage)
            : base(a_sMessage, ErrorCodes.DriverMax - 8)
        {
        }
    }

    #endregion
}
