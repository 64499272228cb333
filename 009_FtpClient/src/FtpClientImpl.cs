/*
 * Browses and downloads from one FTP server through FtpWebRequest, and renders each directory
 * listing as an HTML fragment. Connect must run first: it stores the user name and password that
 * every later request reuses, and keeps the server's welcome text for the listing page.
 * GetDirListing fetches a LIST reply, and FormatDirListing turns each line into a link while
 * recording in m_isFile whether that path is a file. IsFile reads that cache first and otherwise
 * probes the server. A download is started with BeginFileDownload, the returned stream is read,
 * and EndDownload closes the shared response.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Web;

namespace FtpClient
{
    public class FtpClientImpl
    {
        private string m_baseUrl;
        private string m_host;
        private string m_userName;
        private string m_password;
        /// <summary>
        /// Welcome banner left after Connect strips the login lines; it is HTML-encoded into every
        /// listing page.
        /// </summary>
        private string m_welcomeMsg;
        /// <summary>
        /// Response of the download in progress; it owns the stream that BeginFileDownload returns
        /// and stays open until EndDownload.
        /// </summary>
        private FtpWebResponse m_downloadResponse;

        /// <summary>
        /// Maps a URL-decoded path such as "/docs/a b.txt" to true for a file. Entries are only
        /// added or overwritten, by FormatDirListing.
        /// </summary>
        private Dictionary<string, bool> m_isFile = new Dictionary<string, bool>();

        #region Avr plugin implementation

        public FtpClientImpl(string baseUrl)
        {
            m_baseUrl = baseUrl;
            m_host = baseUrl.Replace("ftp://", "");
            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "FtpClientImpl", -1, "Ftp client created for url {0}", baseUrl);
            // WebRequest.DefaultWebProxy is process-wide, so an address-less WebProxy sends every
            // request in the process directly until SetProxy replaces it.
            WebRequest.DefaultWebProxy = new WebProxy();
        }

        public void SetProxy(string url, int port)
        {
            try
            {
                // On a bad address or port the exception is only logged, and the previous proxy
                // stays in effect.
                WebRequest.DefaultWebProxy = new WebProxy(url, port);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\FtpClientImpl.cs", "SetProxy", -1, ex);
            }
        }

        public bool Connect(string email, ref string errorMessage)
        {
            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "Connect", -1, "Connect with Anonymous called, email: {0}", email);

            // Logs in as "Anonymous" and passes the e-mail address as the password.
            return Connect("Anonymous", email, ref errorMessage);
        }

        public bool Connect(string userName, string password, ref string errorMessage)
        {
            // Stored before the request is sent, so they are kept even if the login fails; every
            // later request builds its credentials from them.
            m_userName = userName;
            m_password = password;

            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "Connect", -1, "Begin connection for user {0}", userName);

            FtpWebRequest request;
            FtpWebResponse response = null;

            try
            {
                request = (FtpWebRequest)WebRequest.Create(m_baseUrl);
                ObjCache.ClearCredential(m_baseUrl, m_userName, m_password);
                request.Credentials = ObjCache.GetCredential(m_baseUrl, m_userName, m_password);
                // A detailed listing of the base URL serves as the login test, because
                // FtpWebRequest logs in as part of any command.
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                // Each request opens its own control connection and closes it after the reply, so
                // no session state carries over between calls.
                request.KeepAlive = false;
                LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "Connect", -1, "Request created");

                response = (FtpWebResponse)request.GetResponse();
                // 230 is the FTP reply code for a completed login. This path returns false without
                // setting errorMessage, which is only filled when an exception is thrown.
                if (!response.WelcomeMessage.Contains("230"))
                {
                    LANDETROLog.LogError("FtpClient\\FtpClientImpl.cs", "Connect", -1, "Autentication failed");
                    response.Close();
                    return false;
                }
                else
                {
                    m_welcomeMsg = response.WelcomeMessage.Replace("230-", "");
                    // Example: "230-Welcome\r\n230 user logged in." becomes "Welcome\r\n230 user
                    // logged in.". The loop below drops the second line because it contains "user
                    // logged in", leaving "Welcome".
                    string[] parts = m_welcomeMsg.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "Connect", -1, "Connected successfully.");

                    m_welcomeMsg = "";
                    foreach (string s in parts)
                    {
                        if (false == s.Contains("user logged in"))
                        {
                            if (m_welcomeMsg.Length > 0)
                            {
                                m_welcomeMsg += "\r\n";
                            }
                            m_welcomeMsg += s;
                        }
                    }

                    response.Close();
                    LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "Connect", -1, "Connect finished");
                    return true;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\FtpClientImpl.cs", "Connect", -1, ex);
                // Failed DNS lookups, refused connections and FTP error replies all arrive here as
                // WebException or other exceptions.
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        public string GetWelcomeMsg()
        {
            return m_welcomeMsg;
        }

        /// <summary>
        /// Uses several method to detect if the referenced element is a file or a dir
        /// </summary>
        /// <param name="name">The name of the ftp element</param>
        /// <returns>Returns true if the memeber referenced is a file, false if not </returns>
        public bool IsFile(string name)
        {
            bool result;
            // Cache keys hold unencoded names, so "/docs/a%20b.txt" is looked up as "/docs/a
            // b.txt".
            string decodedName = HttpUtility.UrlDecode(name);
            if (m_isFile.ContainsKey(decodedName))
            {
                LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "IsFile", -1, "File {0} in map", decodedName);
                result = m_isFile[decodedName];
            }
            else
            {
                //For this element we don't actually know if it's a file or a directory
                LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "IsFile", -1, "File {0} not in map, making request with get date stamp", name);
                // Any reply to MDTM or SIZE counts as proof of a file, because such requests fail
                // for directories. The probes run first, and the costlier listing of the parent is
                // only the last resort.
                result = TryIsFile(name, WebRequestMethods.Ftp.GetDateTimestamp, false);

                //if not file try to make request with get file size method
                if (!result)
                {
                    LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "IsFile", -1, "File {0} not in map, making request with get file size", name);
                    result = TryIsFile(name, WebRequestMethods.Ftp.GetFileSize, false);
                }

                //if not file try to make request with the absolute path with get file size method
                if (!result)
                {
                    LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "IsFile", -1, "File {0} not in map, making request with absolute path and get file size", name);
                    // Retries from the server root, for servers that resolve the login directory
                    // differently from "/".
                    result = TryIsFile(name, WebRequestMethods.Ftp.GetFileSize, true);
                    //if not file try to make request with the absolute path with get date stamp method
                    if (!result)
                    {
                        LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "IsFile", -1, "File {0} not in map, making request with absolute path and get date stamp", name);
                        result = TryIsFile(name, WebRequestMethods.Ftp.GetDateTimestamp, true);
                    }

                    //if croudn't find out if it's a file, make req for it's parent dir and check the map again
                    if (!result)
                    {
                        // Takes the path up to and including its last slash: "/docs/a.txt" gives
                        // "/docs/". A name with no slash gives "", which lists the base URL. Only
                        // the side effect on m_isFile is used. If the entry is still missing
                        // afterwards, the result stays false.
                        string dirName = name.Substring(0, name.LastIndexOf("/") + 1);
                        GetDirListing(dirName); //after this the map should contain the element we were looking for
                        if (m_isFile.ContainsKey(decodedName))
                        {
                            result = m_isFile[decodedName];
                        }
                    }
                }
            }
            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "IsFile", -1, "{0} is file : {1}", name, result);
            return result;
        }

        /// <summary>
        /// Sends one FTP command and reports only whether it got a reply; the reply itself is never
        /// read. Any exception gives false, so a missing path and a directory look the same.
        /// </summary>
        private bool TryIsFile(string name, string ftpMethod, bool useAbsolutePath)
        {
            bool result = false;
            string fileName;
            FtpWebResponse response = null;
            try
            {
                if (useAbsolutePath) //convert to absolute path
                {                   
                    // Expects name to start with "/": "/pub/x" becomes "/%2fpub/x". The encoded
                    // slash makes FtpWebRequest resolve the path from the server root instead of
                    // the login directory.
                    fileName = name.Insert(1, "%2f"); //replace the first slash with it's hex value
                }
                else
                {
                    fileName = name;
                }

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(m_baseUrl + fileName);
                request.Credentials = ObjCache.GetCredential(m_baseUrl, m_userName, m_password);
                request.Method = ftpMethod;
                request.KeepAlive = false;

                response = (FtpWebResponse)request.GetResponse();
                result = true;
            }
            catch
            {
                result = false;
            }

            if (response != null)
            {
                response.Close();
            }
            return result;
        }


        /// <summary>
        /// Returns the whole HTML page for dirName, or null on any failure. IsFile also calls it
        /// only to fill m_isFile.
        /// </summary>
        public string GetDirListing(string dirName)
        {
            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "GetDirListing", -1, "Fetching directory listing ...");
            FtpWebResponse response = null;
            try
            {
                dirName = dirName.Trim();
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(m_baseUrl + dirName);

                request.Credentials = ObjCache.GetCredential(m_baseUrl, m_userName, m_password);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.KeepAlive = false;

                response = (FtpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();

                byte[] buffer = new byte[1000];
                string listStr = "";
                // A stateful Decoder keeps a multi-byte UTF-8 sequence that is split across two
                // 1000-byte reads, which decoding each chunk on its own would garble.
                // GetMaxCharCount(1000) sizes chars for the worst case.
                Decoder decoder = Encoding.UTF8.GetDecoder();
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount(1000)];
                int read;
                do
                {
                    // EndRead right after BeginRead blocks, so the read is effectively
                    // synchronous. A result of 0 marks the end of the listing.
                    IAsyncResult asyncResult = stream.BeginRead(buffer, 0, 1000, null, null);
                    read = stream.EndRead(asyncResult);
                    if (read > 0)
                    {
                        int charCount = decoder.GetChars(buffer, 0, read, chars, 0);
                        listStr += new string(chars, 0, charCount);
                    }
                }
                while (read > 0);

                // The trailing slash lets FormatDirListing build child paths and cache keys as
                // dirName + name.
                if (!dirName.EndsWith("/"))
                {
                    dirName += "/";
                }

                listStr = FormatDirListing(listStr, dirName);
                // Every value is HTML-encoded except listStr, which FormatDirListing has already
                // built as markup.
                return string.Format(Resource.IDS_FILE_LIST_TEMPLATE,
                    new object[] { HttpUtility.HtmlEncode(dirName), HttpUtility.HtmlEncode(m_host), HttpUtility.HtmlEncode(m_welcomeMsg), listStr });
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\FtpClientImpl.cs", "GetDirListing", -1, ex);
                Console.WriteLine(ex.Message);
                return null;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Turns the raw LIST text into HTML lines of date, time, size or &lt;DIR&gt;, and a link.
        /// It records each parsed entry in m_isFile as it goes. If anything throws, it returns "".
        /// </summary>
        private string FormatDirListing(string listing, string dirName)
        {
            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "FormatDirListing", -1, listing);
            try
            {
                string[] list = listing.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < list.Length; i++)
                {
                    // Skips blank and summary lines; "total 12" has 8 characters.
                    if (list[i].Length < 10)
                    {
                        continue;
                    }

                    LSLineData data = LSParser.ParseLine(list[i]);

                    if (data == null)
                    {
                        LANDETROLog.LogError("FtpClient\\FtpClientImpl.cs", "FormatDirListing", -1, "Unable to determine ftp listing format");
                        // The placeholder is shorter than 10 characters, so the output loop below
                        // drops it.
                        list[i] = "-";
                        continue;
                    }

                    // Only File entries show their size. Links and directories both get the <DIR>
                    // marker.
                    string sType = (LSItemType.File == data.ItemType ? string.Format("{0}&nbsp", data.Size) : "&nbsp;&nbsp;&nbsp;&lt;DIR&gt;&nbsp;");
                    string escName = "";
                    foreach (char ch in data.Name)
                    {
                        // The visible name is written as numeric character references, so "ab"
                        // becomes "&#97;&#98;" and no character can break the markup.
                        escName += string.Format("&#{0};", Convert.ToUInt16(ch));
                    }

                    string line = string.Format("{0} {1}\t\t{2}<A HREF=\"{3}\">{4}</A>",
                                                HttpUtility.HtmlEncode(data.Date), HttpUtility.HtmlEncode(data.Time), sType,
                                                HttpUtility.HtmlAttributeEncode(dirName + data.EscName), escName);
                    list[i] = line;

                    // The key uses the unencoded name, matching IsFile's decoded lookup. Anything
                    // but a Directory, including a Link, is stored as a file.
                    m_isFile[dirName + data.Name] = (LSItemType.Directory != data.ItemType); //save this information for future use
                    LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "FormatDirListing", -1, "{0} is file: {1}", dirName + data.Name, LSItemType.Directory != data.ItemType);
                }

                StringBuilder listFormatted = new StringBuilder();
                if (false == dirName.Equals("/"))
                {
                    // Walks back to just after the previous slash. For "/a/b/", i goes from 4 to 3
                    // and the parent is "/a/". For "/a/", i stops at 1 and the parent is "/".
                    int i = dirName.Length - 1;
                    while (i > 1 && false == dirName[i - 1].Equals('/')) i--;

                    string parentDir = (0 == i ? "/" : dirName.Substring(0, i));
                    string parentLink = string.Format("&nbsp;&nbsp;&nbsp;<A HREF=\"{0}\">Parent directory</A>",
                                                HttpUtility.HtmlAttributeEncode(parentDir));
                    listFormatted.Append(string.Format("\r\n{0}\r\n\r\n", parentLink));
                }

                foreach (string line in list)
                {
                    if (line.Length < 10)
                    {
                        continue;
                    }
                    listFormatted.AppendFormat("{0}\r\n", line);
                }

                return listFormatted.ToString();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\FtpClientImpl.cs", "FormatDirListing", -1, ex);
                return "";
            }
        }


        /// <summary>
        /// Returns the download stream, or null with error set. Check success by the stream, not by
        /// error, because a failed first attempt leaves its message in error even when the retry
        /// succeeds.
        /// </summary>
        public Stream BeginFileDownload(string fileName, out string error)
        {
            error = null;
            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "BeginFileDownload", -1, "Attempting to download file {0}", fileName);
            Stream stream;
            try
            {
                // Cleared first so the catch below closes only a response that was actually
                // received, for example when GetResponseStream throws.
                m_downloadResponse = null;

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(m_baseUrl + fileName);
                request.Credentials = ObjCache.GetCredential(m_baseUrl, m_userName, m_password);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.KeepAlive = false;

                m_downloadResponse = (FtpWebResponse)request.GetResponse();
                stream = m_downloadResponse.GetResponseStream();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\FtpClientImpl.cs", "BeginFileDownload", -1, ex);
                stream = null;
                error = ex.Message;

                if (m_downloadResponse != null)
                {
                    m_downloadResponse.Close();
                }
            }

            if (null != stream)
            {
                return stream;
            }

            LANDETROLog.LogInfo("FtpClient\\FtpClientImpl.cs", "BeginFileDownload", -1, "Attempting to download file {0} using absolute path", fileName);

            //The first / in the path is not the same as "/", somehow ftp servers have a strange way of deciding
            //which is the first dir
            //some ftp servers (like Charter) require absolute path for Ftp commands (SIZE, DownloadFile, ...) 
            //so we just concat a new / to it
            try
            {

                m_downloadResponse = null;

                // Same root-relative form as TryIsFile: "/pub/f.zip" becomes "/%2fpub/f.zip".
                fileName = fileName.Insert(1, "%2f"); //replace the first slash with it's hex value

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(m_baseUrl + fileName);
                request.Credentials = ObjCache.GetCredential(m_baseUrl, m_userName, m_password);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.KeepAlive = false;

                m_downloadResponse = (FtpWebResponse)request.GetResponse();

                stream = m_downloadResponse.GetResponseStream();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException("FtpClient\\FtpClientImpl.cs", "BeginFileDownload", -1, ex);
                stream = null;
                error = ex.Message;

                if (m_downloadResponse != null)
                {
                    m_downloadResponse.Close();
                }
            }

            return stream;

        }

        /// <summary>
        /// Gives callers the open response, for details such as its status or length, while they
        /// read the stream.
        /// </summary>
        public FtpWebResponse GetDownloadResponse()
        {
            return m_downloadResponse;
        }

        /// <summary>
        /// Call this only after BeginFileDownload has returned a stream; with no download in
        /// progress, m_downloadResponse is null.
        /// </summary>
        public void EndDownload()
        {
            m_downloadResponse.Close();
            m_downloadResponse = null;
        }

        #endregion
    }
}
