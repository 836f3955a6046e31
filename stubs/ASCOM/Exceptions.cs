// Stand-in for the ASCOM Platform: the exception types and error numbers that the driver uses.
using System;

namespace ASCOM
{
    /// <summary>
    /// Error numbers of the driver exceptions; drivers count their own down from DriverMax.
    /// </summary>
    public static class ErrorCodes
    {
        public const int NotImplemented = unchecked((int)0x80040400);
        public const int DriverMax = unchecked((int)0x80040FFF);
    }

    /// <summary>
    /// An error raised by a driver, with its error number.
    /// </summary>
    public class DriverException : Exception
    {
        public DriverException(string message, int number) : base(message)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }

    public class MethodNotImplementedException : DriverException
    {
        public MethodNotImplementedException(string method)
            : base("Method " + method + " is not implemented by this driver.", ErrorCodes.NotImplemented)
        {
        }
    }

    public class PropertyNotImplementedException : DriverException
    {
        public PropertyNotImplementedException(string property, bool accessorSet)
            : base("Property " + property + " cannot be " + (accessorSet ? "written" : "read") + " with this driver.",
                   ErrorCodes.NotImplemented)
        {
        }
    }
}
