namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// The three direction cosines of a vector; a 3x3 matrix is an array of three of them, one
    /// per column.
    /// </summary>
    public struct SDirectionCosines
    {
        public double l;
        public double m;
        public double n;
    }
}
