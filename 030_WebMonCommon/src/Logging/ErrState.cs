namespace WebMon.Common.Logging
{
    /// <summary>
    /// Remembers that an error was already logged, so a repeating error is logged once until its owner clears State.
    /// </summary>
    public class ErrState
    {
        public bool State { get; set; }
    }
}
