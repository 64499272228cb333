using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using WebMonDataImporterTool.DataImporterService;

namespace WebMonDataImporterTool.DataImporterService
{
    // Interface stubs for the WCF service proxy
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="DataImporterService.IDataImporterService")]
    public interface IDataImporterService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StartJob", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StartJobResponse")]
        int StartJob(DataImporterSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StopJob", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StopJobResponse")]
        void StopJob(int jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/GetJobProgress", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/GetJobProgressResponse")]
        DataImporterProgress GetJobProgress(int jobId);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsAnyJobPending", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsAnyJobPendingResponse")]
        bool IsAnyJobPending();

        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsDbSourceSameAsDestination", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsDbSourceSameAsDestinationResponse")]
        bool IsDbSourceSameAsDestination(DatabaseSettings settings);
    }
}
