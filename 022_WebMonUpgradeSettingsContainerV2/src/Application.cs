using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Describes an application.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Application
    {
        /// <summary>
        /// Gets or sets the application GUID as string.
        /// </summary>
        [DataMember(IsRequired=false)]
        public string GUIDString;

        /// <summary>
        /// Gets or sets the application name.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Name;

        /// <summary>
        /// Gets or sets the application description.
        /// </summary>
         [DataMember(IsRequired = false)]
        public string Description;
        
        /// <summary>
        /// Gets or sets the application category.
        /// </summary>
         [DataMember(IsRequired = false)]
        public string Category;

        /// <summary>
        /// Gets or sets the application productivity index.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int ProductivityIndex;
       
        /// <summary>
        /// Gets or sets the application risk level.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int Risk;

        /// <summary>
        /// Gets or sets the plugin name.
        /// </summary>
         [DataMember(IsRequired = false)]
        public string PluginName;

        /// <summary>
        /// Tells whether two objects are the same or not.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>Whether the two objects are the same or not.</returns>
        public override bool Equals(Object obj)
        {
            Application app = obj as Application;

            if (app == null)
            {
                return false;
            }
            else
            {
                return (this.Category == app.Category
                    && this.Description == app.Description
                    && this.GUIDString == app.GUIDString
                    && this.Name == app.Name
                    && this.PluginName == app.PluginName
                    && this.ProductivityIndex == app.ProductivityIndex
                    && this.Risk == app.Risk);
            }
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            const int FnvPrime = unchecked((int)16777619);
            const int Offset = unchecked((int)-2128831035);

            int hash = Offset;

            hash = (hash * FnvPrime) ^ ((object)this.Category == null ? 0 : this.Category.GetHashCode());
            hash = (hash * FnvPrime) ^ ((object)this.Description == null ? 0 : this.Description.GetHashCode());
            hash = (hash * FnvPrime) ^ ((object)this.GUIDString == null ? 0 : this.GUIDString.GetHashCode());
            hash = (hash * FnvPrime) ^ ((object)this.Name == null ? 0 : this.Name.GetHashCode());
            hash = (hash * FnvPrime) ^ ((object)this.PluginName == null ? 0 : this.PluginName.GetHashCode());
            hash = (hash * FnvPrime) ^ ((object)this.ProductivityIndex == null ? 0 : this.ProductivityIndex.GetHashCode());
            hash = (hash * FnvPrime) ^ ((object)this.Risk == null ? 0 : this.Risk.GetHashCode());

            return hash;
        }
    }
}
