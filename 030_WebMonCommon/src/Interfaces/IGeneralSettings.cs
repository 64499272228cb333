/*
 * Gives the licence key; GeneralSettings reads it from Data\Licensing.xml.
 */
namespace WebMon.Common.Interfaces
{
    public interface IGeneralSettings
    {
        string GetLicenseKey();
    }
}
