namespace WebMon.Common.Data
{
    /// <summary>
    /// A quota's unit: surfing time, or transferred data in MB.
    /// </summary>
    public enum ThresholdType
    {
        Time,
        MB
    }
}
