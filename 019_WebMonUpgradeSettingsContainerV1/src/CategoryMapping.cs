using System.Collections.Generic;

namespace WebMon.Upgrade.SettingsContainerV11
{
  /// <summary>
  /// Mapping info for one Site category: its id and name and the ids of the NetStar categories mapped to it
  /// </summary>
  public class CategoryMapping
  {
    public CategoryMapping(int webGradeId, List<int> netStarIds, string webGradeName)
    {
      WebGradeId = webGradeId;
      NetStarIds = netStarIds.AsReadOnly();
      WebGradeName = webGradeName;
    }

    /// <summary>
    /// Id of the Site category
    /// </summary>
    public int WebGradeId { get; private set; }

    /// <summary>
    /// Ids of the NetStar categories mapped to the Site category
    /// </summary>
    public IReadOnlyCollection<int> NetStarIds { get; private set; }

    /// <summary>
    /// The name of the Site category
    /// </summary>
    public string WebGradeName { get; private set; }
  }
}
