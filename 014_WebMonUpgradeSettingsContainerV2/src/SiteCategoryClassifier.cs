/*
 * Loads the site category grouping XML from the given folder when the object is built and turns it
 * into CategoryType objects, each holding Category objects that point back to their type. The XML
 * classes follow the file's layout: a SiteCategoryGrouping root with CategoryTypes/Type elements,
 * each holding Categories/Category elements, where the Value attribute maps to BCValue. The file
 * is read only once, and every lookup after that works on the in-memory list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    #region XMLStructures

    [Serializable]
    public class CategoryXML
    {
        [XmlAttribute]
        public int ID;

        [XmlAttribute]
        public string Name;

        /// <summary>
        /// The XML attribute is named Value, but it is kept in BCValue and copied into
        /// Category.BcValue.
        /// </summary>
        [XmlAttribute("Value")]
        public int BCValue;
    }

    [Serializable]
    public class CategoryTypeXML
    {
        [XmlAttribute]
        public int ID;

        [XmlAttribute]
        public string Name;

        [XmlArray("Categories")]
        [XmlArrayItem("Category")]
        public List<CategoryXML> Categories;
    }

    [Serializable]
    [XmlRoot("SiteCategoryGrouping")]
    [XmlInclude(typeof(CategoryTypeXML))]
    public class CategoryTypesXML
    {
        [XmlArray("CategoryTypes")]
        [XmlArrayItem("Type")]
        public List<CategoryTypeXML> CategoryTypes;
    }

    #endregion

    public class SiteCategoryClassifier
    {
        private List<CategoryType> classificationInfo;
        private string fileName;

        public SiteCategoryClassifier(string webMonPath)
        {
            fileName = Path.Combine(webMonPath, Resources.FileName_SiteCategoryGroups);

            // A null result from deserialization leaves the classifier with an empty list, so
            // lookups return nothing instead of throwing.
            var categories = (CategoryTypesXML)Serializer.DeserializeObject(this.fileName, typeof(CategoryTypesXML));

            if (categories == null)
            {
                classificationInfo = new List<CategoryType>();
                return;
            }
            
            classificationInfo = new List<CategoryType>();
            
            /* copy objects from XML representation to WB representation */
            foreach(var cat in categories.CategoryTypes)
            {
                var type = new CategoryType
                {
                    ID = cat.ID,
                    Name = cat.Name,
                };

                var categoryList = new List<Category>();
                foreach (var cg in cat.Categories)
                {
                    var category = new Category
                    {
                        ID = cg.ID,
                        Name = cg.Name,
                        Type = type,
                        BcValue = cg.BCValue
                    };

                    categoryList.Add(category);
                }

                type.Categories = categoryList;
                classificationInfo.Add(type);
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public IEnumerable<CategoryType> GetCategoryTypes()
        {
            return classificationInfo;
        }

        /// <summary>
        /// Scans types, then categories, in file order and returns the first name that matches
        /// ignoring case; returns null when nothing matches.
        /// </summary>
        public Category GetCategoryByName(string categoryName)
        {
            foreach (var type in classificationInfo)
            {
                foreach (var category in type.Categories)
                {
                    if (category.Name.Equals(categoryName, StringComparison.InvariantCultureIgnoreCase))
                        return category;
                }
            }

            return null;
        }
    }
}
