namespace WebMon.Common.Data
{
    /// <summary>
    /// Selects the quotas whose user name and policy name contain these texts; an empty text selects all.
    /// </summary>
    public class QuotaFilter
    {
        public string UserName { get; set; }

        public string PolicyName { get; set; }
    }
}
