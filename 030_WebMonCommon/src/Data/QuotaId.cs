namespace WebMon.Common.Data
{
    /// <summary>
    /// Identifies one quota: the rule that sets it and the user it counts for.
    /// </summary>
    public class QuotaId
    {
        public string RuleId { get; set; }

        public string Username { get; set; }
    }
}
