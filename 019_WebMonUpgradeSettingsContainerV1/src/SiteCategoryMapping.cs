using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV11
{
  /// <summary>
  /// Reads the file with the mappings between Site Categories from the customer webmon files 
  /// and category ids from NetStar. Enables to get mapping info for current site category
  /// </summary>
  public class SiteCategoryMapping
  {
    #region Internal Properties

    /// <summary>
    /// Gets all mappings
    /// </summary>
    /// <value>
    /// The category mappings.
    /// </value>
    public IReadOnlyCollection<CategoryMapping> CategoryMappings
    {
      get { return mappings.AsReadOnly(); }
    }

    #endregion

    #region Internal Classes

    /// <summary>
    /// Mapping info for one site category
    /// </summary>
    [Serializable]
    public class MappingXml
    {
      /// <summary>
      /// Id of the Site category
      /// </summary>
      [XmlAttribute]
      public int WebGradeId;

      /// <summary>
      /// Ids of NetStar categories mapped to current site category.
      /// Stored as comma-separated string
      /// </summary>
      [XmlAttribute]
      public string NetStarId;

      /// <summary>
      /// The name of the Site category
      /// </summary>
      [XmlAttribute]
      public string WebGradeName;
    }

    /// <summary>
    /// Root object description
    /// </summary>
    [Serializable]
    [XmlRoot("CategoryMapping")]
    public class CategoryMappingsXml
    {
      /// <summary>
      /// Array of <see cref="MappingXml"/> items
      /// </summary>
      [XmlElement("Mapping")]
      public MappingXml[] CategoryMappings;
    }

    internal static class Helper
    {
      /// <summary>
      /// Validates mapping info. Mapping is considered valid if 
      /// it is not null and has non-empty NetStar ids and category name
      /// </summary>
      /// <param name="mapping">MappingInfo to validate</param>
      /// <returns>true if MappingInfo valid</returns>
      internal static bool ValidateMappingXml(MappingXml mapping)
      {
        if (mapping == null)
        {
          return false;
        }

        if (string.IsNullOrEmpty(mapping.NetStarId))
        {
          return false;
        }

        if (string.IsNullOrEmpty(mapping.WebGradeName))
        {
          return false;
        }

        return true;
      }

      /// <summary>
      /// Convert comma separated string to list of ints
      /// </summary>
      /// <param name="netStarIds">comma-separated string of int values</param>
      /// <returns>List of IDs representing NetStar categories mapped to current Site category</returns>
      internal static List<int> ConvertNetStarIdsString(string netStarIds)
      {
        if (netStarIds == null || string.IsNullOrEmpty(netStarIds))
        {
          return null;
        }

        string[] netStarStringIds = netStarIds.Replace(" ", string.Empty)
                           .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (netStarStringIds.Length == 0)
        {
          return null;
        }

        List<int> netStarIntIds = new List<int>();
        foreach (string strId in netStarStringIds)
        {
          int categoryId;
          if (int.TryParse(strId, out categoryId))
          {
            netStarIntIds.Add(categoryId);
          }
        }

        return netStarIntIds;
      }
    }
    #endregion

    // list of CategoryMappings. Each mapping represents mapping info for one category
    private readonly List<CategoryMapping> mappings = new List<CategoryMapping>();

    /// <summary>
    /// Initializes Site category to NetStar category mapping info
    /// </summary>
    /// <param name="webMonPath">
    /// Full path to webmon folder from which the mapping info should be read
    /// </param>
    public SiteCategoryMapping(string webMonPath)
    {
      CategoryMappingsXml readData = null;
      if (!string.IsNullOrEmpty(webMonPath))
      {
        var mappingPath = Path.Combine(webMonPath, Resources.FileName_SiteCategoryMapping);
        readData = (CategoryMappingsXml)Serializer.DeserializeObject(mappingPath, typeof(CategoryMappingsXml));
      }
      if (readData == null || readData.CategoryMappings == null)
      {
        return;
      }
      foreach (MappingXml mapInfo in readData.CategoryMappings)
      {
        if (!Helper.ValidateMappingXml(mapInfo))
        {
          continue;
        }

        var netIds = Helper.ConvertNetStarIdsString(mapInfo.NetStarId);
        if (netIds == null || netIds.Count == 0)
        {
          continue;
        }
        mappings.Add(new CategoryMapping(mapInfo.WebGradeId, netIds, mapInfo.WebGradeName));
      }
    }

    /// <summary>
    /// Gets mapping info for the category with <paramref name="webGradeCategoryId"/>
    /// </summary>
    /// <param name="webGradeCategoryId">Site category id</param>
    /// <returns>
    /// Mapping info if the category with <paramref name="webGradeCategoryId"/> mapped to
    /// some NetStar category or null if there is no mapping info for the category
    /// </returns>
    public CategoryMapping this[int webGradeCategoryId]
    {
      get { return mappings.FirstOrDefault(m => m.WebGradeId == webGradeCategoryId); }
    }

    /// <summary>
    /// Gets mapping info for the category with name <paramref name="webGradeCategoryName"/>
    /// </summary>
    /// <param name="webGradeCategoryName">Site category name</param>
    /// <returns>
    /// Mapping info if the category with <paramref name="webGradeCategoryName"/> mapped to
    /// some NetStar category or null if there is no mapping info for the category
    /// </returns>
    public CategoryMapping this[string webGradeCategoryName]
    {
      get { return mappings.FirstOrDefault(m => m.WebGradeName == webGradeCategoryName); }
    }
  }
}
