/*
 * Checks one report rule of the V2015 to V2015SR2 converter: the report with id
 * DashboardSecurityAllSecurity is expected to switch its data type to All, while any other report
 * keeps its data type.
 */
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.ConvertV2015ToV2015SR2;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2015;
using New = WebMon.Upgrade.SettingsContainerV2015SR2;

namespace WebMon.Tests.V2015ToV2015SR2
{
    public class ConverterV2015ToV2015SR2Tests
    {
        /// <summary>
        /// Builds a report with the given id and WebSites data, so only the id differs between the
        /// two reports.
        /// </summary>
        static Old.ReportData Report(string id)
        {
            return new Old.ReportData { reportId = id, ReporterDataFilter = new Old.ReporterDataFilter { DataType = Old.DataType.WebSites } };
        }

        [Fact]
        public void DashboardSecurityAllSecurityReportCoversAllData()
        {
            var source = new Old.SettingsContainer();
            source.Data.ReportsSettings = new List<Old.ReportData> { Report("DashboardSecurityAllSecurity"), Report("r1") };
            var target = new New.SettingsContainer();
            new Converter("unused").Convert(source, target);
            Assert.Equal(New.DataType.All, target.Data.ReportsSettings.Single(r => r.reportId == "DashboardSecurityAllSecurity").ReporterDataFilter.DataType);
            Assert.Equal(New.DataType.WebSites, target.Data.ReportsSettings.Single(r => r.reportId == "r1").ReporterDataFilter.DataType);
        }
    }
}
