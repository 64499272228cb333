/*
 * Builds a new NetworkCredential from the user name and password each time FtpClientImpl creates
 * an FTP request.
 */
using System.Net;

namespace FtpClient
{
    static class ObjCache
    {
        public static NetworkCredential GetCredential(string baseUrl, string user, string pass)
        {
            string key = string.Format("{0}_{1}_{2}", baseUrl, user, pass);
            return new NetworkCredential(user, pass);
        }

        public static void ClearCredential(string baseUrl, string user, string pass)
        {
        }
    }
}
