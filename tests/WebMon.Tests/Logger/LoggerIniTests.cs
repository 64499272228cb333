/*
 * Checks that a logged message lands in a .csv file in the test assembly's folder, as the
 * logger.ini placed there directs.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace WebMon.Tests.Logger
{
    public class LoggerIniTests
    {
        [Fact]
        public void LinesGoWhereLoggerIniBesideTheProgramSays()
        {
            // tests/WebMon.Tests/logger.ini beside the test assembly: LogFolder={Home}, LogLevel=9.
            var message = "logger.ini test " + Guid.NewGuid();
            LANDETROLog.LogInfo("c:\\src\\logger\\test.cpp", "Test", 1, message);

            // FileShare.ReadWrite lets the file be read while the logger may still hold it open
            // for writing.
            Assert.Contains(Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.csv"), file =>
                new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)).ReadToEnd().Contains(message));
        }
    }
}
