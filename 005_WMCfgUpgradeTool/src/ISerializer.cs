/*
 * Generic contract for writing an object of type T to a file path and reading it back.
 */
namespace WMCfgUpgradeTool
{
    public interface ISerializer<T>
    {
        void Serialize(T objectToSerialize, string filePath);
        T Deserialize(string filePath);
    }
}
