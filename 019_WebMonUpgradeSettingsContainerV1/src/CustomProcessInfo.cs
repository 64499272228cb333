namespace WebMon.Upgrade.SettingsContainerV11
{
    public class CustomProcessInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public long StartTimeTicks { get; set; }

        public override string ToString()
        {
            return string.Format("Id: {0}, Name: {1}, StartTimeTicks: {2}",
                Id, Name == null ? "null" : Name, StartTimeTicks);
        }
    }
}
