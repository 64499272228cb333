/*
 * Rotates a CSV log into a chain of numbered gzip archives. PerformBackup strips the extension and
 * passes the base name to RenameFiles. RenameFiles deletes the oldest archive, shifts each
 * remaining archive up one number, then renames the live file and compresses it through
 * CompressFile into archive 1. CreateGzFileName builds every archive name, and each method reports
 * failures to DumpDiag instead of throwing.
 */
using System;
using System.IO;
using System.IO.Compression;

internal static class LogBackup
{
    [ThreadStatic] private static bool compressFailed;
    internal static string CreateGzFileName(string baseName, int index)
    {

        string result;
        try
        {

            // For base "app" and index 2 this gives "app.2.csv.gz".
            result = baseName + "." + LogUtils.IntToString(index) + ".csv.gz";
            return result;
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("LogBackup::CreateGzFileName" + ":" + ex.Message);
            // On failure callers receive an empty name, not an exception.
            result = "";
        }
        return result;
    }
    internal static void PerformBackup(string pFileName)
    {
        try
        {
            // Replace removes every ".csv" in the path, not only the extension, and the result
            // serves as the base for both the live file and its archives.
            string base_ = pFileName.Replace(".csv", "");
            RenameFiles(base_);
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("LogBackup::PerformBackup" + ":" + ex.Message);
        }
    }
    internal static void RenameFiles(string fileName)
    {
        try
        {
            // The archive at the maximum depth is deleted first, so the shift below has a free
            // slot at the top.
            string gzName = CreateGzFileName(fileName, LogUtils.kMaxBackupFileDepth);

            // delete last file.
            if (File.Exists(gzName))
            {
                File.Delete(gzName);
            }


            // rename last files
            for (int i = LogUtils.kMaxBackupFileDepth; i > 0; i--)
            {
                int j = i - 1;
                string oldFilename = CreateGzFileName(fileName, j);
                string newFilename = CreateGzFileName(fileName, i);

                if (File.Exists(oldFilename))
                {
                    File.Move(oldFilename, newFilename);
                }
            }

            string thisfile = fileName + ".csv";
            string newfile = fileName + ".1.csv";
            // Renaming frees the live name "app.csv" before compression starts; if "app.csv" is
            // missing, File.Move throws and the error goes to DumpDiag.
            if (File.Exists(newfile))
            {
                // A copy left by a failed compression goes into this archive too.
                File.AppendAllText(newfile, File.ReadAllText(thisfile));
                File.Delete(thisfile);
            }
            else
            {
                File.Move(thisfile, newfile);
            }

            compressFailed = false;
            CompressFile(newfile, CreateGzFileName(fileName, 1));

            // The uncompressed copy is removed after archive 1 has been written.
            if (!compressFailed && File.Exists(newfile))
            {
                File.Delete(newfile);
            }
        }
        catch (Exception ex)
        {
            LogUtils.DumpDiag("LogBackup::RenameFiles" + ":" + ex.Message);
        }
    }
    internal static void CompressFile(string fileName, string compressedFileName)
    {
        try
        {
            int count = 0;
            bool loop = true;
            byte[] buffer = new byte[2048];

            using (Stream stream = new FileStream(fileName, FileMode.Open))
            using (Stream gzip = new GZipStream(new FileStream(compressedFileName, FileMode.OpenOrCreate), CompressionMode.Compress))
            {

            while (loop)
            {
                // Data is copied in 2048-byte chunks, and the loop ends after the first read that
                // returns fewer than 2048 bytes.
                count = stream.Read(buffer, 0, 2048);
                if (count > 0)
                    gzip.Write(buffer, 0, count);
                loop = count < 2048 ? false : loop;
            }

            stream.Close();
            gzip.Close();
            }
        }
        catch (Exception ex)
        {
            compressFailed = true;
            LogUtils.DumpDiag("LogBackup::CompressFile" + ":" + ex.Message);
        }
    }
}
