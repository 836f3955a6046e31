namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// Serial link to an encoder box. ProtocolFactory hands out one implementation per interface
    /// type; the port is set while disconnected, then Connected opens it.
    /// </summary>
    public interface ICommProtocol
    {
        string Port { get; set; }
        bool Connected { get; set; }
        void SetResolutions(int a_iAzimuthResolution, int a_iAltitudeResolution);
        void GetTicks(out int a_iAzimuthTicks, out int a_iAltitudeTicks);
    }
}
