namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// Where a star's label sits beside its spot on a chart.
    /// </summary>
    public enum ELabelPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
