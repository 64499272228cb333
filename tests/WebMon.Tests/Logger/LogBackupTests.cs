/*
 * Checks one rollover of a live log: the live .csv file is gzipped into the first archive slot,
 * the older archive shifts one slot deeper, and the file at the deepest slot is gone afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace WebMon.Tests.Logger
{
    public class LogBackupTests
    {
        [Fact]
        public void RollOverCompressesLiveLogAndShiftsArchives()
        {
            // A fresh GUID-named folder under the temp path keeps each run's archive files apart.
            string dir = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string baseName = Path.Combine(dir, "Proxy");
            File.WriteAllText(baseName + ".csv", "line 2\n");
            File.WriteAllText(baseName + ".1.csv.gz", "older");
            File.WriteAllText(LogBackup.CreateGzFileName(baseName, LogUtils.kMaxBackupFileDepth), "oldest");

            LogBackup.PerformBackup(baseName + ".csv");

            Assert.False(File.Exists(baseName + ".csv"));
            // Compression leaves no uncompressed first-slot copy behind.
            Assert.False(File.Exists(baseName + ".1.csv"));
            Assert.Equal("older", File.ReadAllText(baseName + ".2.csv.gz"));
            Assert.False(File.Exists(LogBackup.CreateGzFileName(baseName, LogUtils.kMaxBackupFileDepth)));
            // The new first archive must decompress to exactly the live log's text.
            using (var gzip = new GZipStream(File.OpenRead(baseName + ".1.csv.gz"), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip))
            {
                Assert.Equal("line 2\n", reader.ReadToEnd());
            }
            Directory.Delete(dir, true);
        }
    }
}
