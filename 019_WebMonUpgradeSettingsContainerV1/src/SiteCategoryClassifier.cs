using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV11
{
  /// <summary>
  /// Class serializes, holds and provide functionality to browse Category Classification from original webmon folder
  /// </summary>
  public class SiteCategoryClassifier
  {
    /// <summary>
    /// Classification info
    /// </summary>
    private readonly List<CategoryType> classificationInfo = new List<CategoryType>();

    /// <summary>
    /// Initiates creates instance of the SiteCategoryClassifier as well as populates 
    /// the object's information taking it from specific xml file in customer's webmon path
    /// </summary>
    /// <param name="webMonPath">Path to the customer's webmon folder</param>
    public SiteCategoryClassifier(string webMonPath)
    {
      CategoryTypesXML data = null;
      if (!string.IsNullOrEmpty(webMonPath))
      {
        var categoryGroupingsPath = Path.Combine(webMonPath, Resources.FileName_SiteCategoryGroups);
        data = (CategoryTypesXML)Serializer.DeserializeObject(categoryGroupingsPath, typeof(CategoryTypesXML));
      }
      if (data == null)
      {
        return;
      }
      foreach (CategoryTypeXML type in data.CategoryTypes)
      {
        // creating current type
        CategoryType type2Add = new CategoryType
        {
          ID = type.ID,
          Name = type.Name
        };
        // creating categories assigned to the current type
        List<Category> category = new List<Category>();
        foreach (CategoryXML cat in type.Categories)
        {
          Category cat2Add = new Category
          {
            ID = cat.ID,
            Name = cat.Name,
            Type = type2Add,
            BcValue = cat.BCValue
          };
          category.Add(cat2Add);
        }
        type2Add.Categories = category;
        // updating list
        classificationInfo.Add(type2Add);
      }
    }

    /// <summary>
    /// Gets <see cref="Category"/> by its name
    /// </summary>
    /// <param name="categoryName">Category Name</param>
    /// <returns>Instance of <see cref="Category"/> class</returns>
    public Category GetCategoryByName(string categoryName)
    {
      return classificationInfo
               .SelectMany(categoryType => categoryType.Categories)
               .FirstOrDefault(category => category.Name.Equals(categoryName, StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Gets <see cref="Category"/> by its Bc value
    /// </summary>
    /// <param name="id">Category Bc value</param>
    /// <returns>Instance of <see cref="Category"/> class</returns>
    public Category GetCategoryById(int id)
    {
      return classificationInfo
               .SelectMany(categoryType => categoryType.Categories)
               .FirstOrDefault(category => category.BcValue == id);
    }
  }

  #region Category Classification Classes

  /// <summary>
  /// Represents a category entity incapsulating its id, name and Bc value
  /// </summary>
  [Serializable]
  public class CategoryXML
  {
    /// <summary>
    /// Category id
    /// </summary>
    [XmlAttribute]
    public int ID;

    /// <summary>
    /// Category name
    /// </summary>
    [XmlAttribute]
    public string Name;

    /// <summary>
    /// Category Bc value
    /// </summary>
    [XmlAttribute("Value")]
    public int BCValue;
  }

  /// <summary>
  /// Represents a category type entity incapsulating its id, name and list of categories assigned to this type
  /// </summary>
  [Serializable]
  public class CategoryTypeXML
  {
    /// <summary>
    /// Id of the category type
    /// </summary>
    [XmlAttribute]
    public int ID;

    /// <summary>
    /// Name of the category
    /// </summary>
    [XmlAttribute]
    public string Name;

    /// <summary>
    /// List of categories assigned to the current category type
    /// </summary>
    [XmlArray("Categories")]
    [XmlArrayItem("Category")]
    public List<CategoryXML> Categories;
  }

  /// <summary>
  /// Root object of the Site Categorisation serialized object
  /// </summary>
  [Serializable]
  [XmlRoot("SiteCategoryGrouping")]
  [XmlInclude(typeof(CategoryTypeXML))]
  public class CategoryTypesXML
  {
    /// <summary>
    /// List of categorogry types containing assigned to it categories
    /// </summary>
    [XmlArray("CategoryTypes")]
    [XmlArrayItem("Type")]
    public List<CategoryTypeXML> CategoryTypes;
  }

  #endregion
}
