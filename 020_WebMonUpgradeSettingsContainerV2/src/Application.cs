/*
 * Describes one application entry as a data contract with public fields and gives it value
 * equality. Equals compares all ten serialized fields, and GetHashCode mixes the same ten fields.
 * Two entries that compare equal therefore always hash the same, so they work as dictionary keys
 * or set members. A field added to the class must be added to both methods to keep that rule.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Application
    {
        [DataMember]
        public string GUIDString;
        
        [DataMember]
        public int Index = 0;
        
        [DataMember]
        public string Name;
        
        [DataMember]
        public string Description;
        
        [DataMember]
        public string Category;
        
        [DataMember]
        public int ProductivityIndex = 0;
        
        [DataMember]
        public int Risk = 0;
        
        [DataMember]
        public int SoftwareFlags = 0;
        
        [DataMember]
        public string Reference;

        [DataMember]
        public string PluginName;

        // Override the Object.Equals(object o) method:
        public override bool Equals(object obj)
        {
            // Any object that is an Application, including a derived type, is compared field by
            // field. Null or any other type gives false.
            if (obj is Application)
            {
                Application cMyClass = (Application)obj;
                // Strings are compared with ==, which compares characters ordinally and treats two
                // nulls as equal, so a null Name matches only another null Name.
                return (this.Category == cMyClass.Category        &&
                              Description == cMyClass.Description    &&
                              GUIDString == cMyClass.GUIDString      &&
                              Index == cMyClass.Index                &&
                              Name == cMyClass.Name                  &&
                              PluginName == cMyClass.PluginName      &&
                              ProductivityIndex == cMyClass.ProductivityIndex &&
                              Reference == cMyClass.Reference        &&
                              Risk == cMyClass.Risk                  &&
                              SoftwareFlags == cMyClass.SoftwareFlags);
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiplications wrap on overflow instead of throwing. It is also
            // what allows the constant 2166136261, above int.MaxValue, to be cast to int, where it
            // wraps to -2128831035.
            unchecked
            {
                // Each later step multiplies the running hash by 16777619 and then XORs in one
                // field's hash. Because the multiply sits between fields, swapping the values of
                // two fields usually changes the result.
                int hash = (int)2166136261;
                // A null string contributes 0, so an entry whose strings are all null still hashes
                // without throwing.
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, this.Category) ? this.Category.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, Description) ? Description.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, GUIDString) ? GUIDString.GetHashCode() : 0);
                // Index is an int, so the null check boxes it and never finds null. Its own hash,
                // which is the number itself, is always mixed in; the same holds for
                // ProductivityIndex, Risk and SoftwareFlags.
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, Index) ? Index.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, Name) ? Name.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, PluginName) ? PluginName.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, ProductivityIndex) ? ProductivityIndex.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, Reference) ? Reference.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, Risk) ? Risk.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, SoftwareFlags) ? SoftwareFlags.GetHashCode() : 0);
                return hash;
            }
        }
    }
}
