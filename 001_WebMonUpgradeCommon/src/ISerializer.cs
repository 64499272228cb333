/*
 * Contract for saving an object of type T to a file path and loading it back from one.
 */
namespace WebMon.Upgrade.Common
{
    public interface ISerializer<T>
    {
        void Serialize(T objectToSerialize, string filePath);

        T Deserialize(string filePath);
    }
}
