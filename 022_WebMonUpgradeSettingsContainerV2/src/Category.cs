using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
	/// <summary>
    /// Category container.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class Category
	{
		/// <summary>
        /// Category's ID.
        /// </summary>
        [DataMember]
		public int ID;

		/// <summary>
        /// Category's BC Value.
        /// </summary>
        [DataMember]
		public int BcValue;

		/// <summary>
        /// Category's Name.
        /// </summary>
        [DataMember]
		public string Name;

		/// <summary>
        /// Category's TypeID.
        /// </summary>
        [DataMember]
		public CategoryType Type;
	}

    /// <summary>
    /// CategoryType container.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CategoryType
    {
        /// <summary>
        /// CategoryType's ID.
        /// </summary>
        [DataMember]
        public int ID;

        /// <summary>
        /// CategoryType's Name.
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        /// Categories.
        /// </summary>
        [DataMember]
        public IEnumerable<Category> Categories;
    }
}
