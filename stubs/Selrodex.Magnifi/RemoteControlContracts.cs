// Stand-in for the Magnifi instrument application's remote-control service contracts (Selrodex.Magnifi); the application itself is not here.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Selrodex.Magnifi
{
    public enum ApplicationMode
    {
        Setup,
        Acquisition
    }

    [DataContract]
    public class ChannelInfos
    {
        [DataMember]
        public string SampleName { get; set; }

        [DataMember]
        public string SampleType { get; set; }
    }

    [DataContract]
    public class InstrumentData
    {
    }

    [DataContract]
    public class EncoderData
    {
    }

    /// <summary>
    /// The calls the application makes back to its client.
    /// </summary>
    [ServiceContract]
    public interface IRemoteControlCallback
    {
        [OperationContract(IsOneWay = true)]
        void Success(string _operation);

        [OperationContract(IsOneWay = true)]
        void Result(string _message);

        [OperationContract(IsOneWay = true)]
        void Failure(string _operation, string _errorMessage);

        [OperationContract(IsOneWay = true)]
        void AcquisitionStarting();

        [OperationContract(IsOneWay = true)]
        void AcquisitionStopped();
    }

    [ServiceContract(CallbackContract = typeof(IRemoteControlCallback))]
    public interface IApplicationRemoteControlService
    {
        [OperationContract]
        void Register();

        [OperationContract]
        void StopMagnifi();

        [OperationContract]
        void HideBackstage();

        [OperationContract]
        void ShowBackstage();

        [OperationContract]
        void Minimize();

        [OperationContract]
        void Restore(bool _isToBeOnTop);

        [OperationContract]
        void Move(int _x, int _y, int _width, int _height, bool _isToBeRepainted);

        [OperationContract]
        void LoadData(string _setupName);

        [OperationContract]
        void LoadSetup(string _setupName);

        [OperationContract]
        void SaveSetup();

        [OperationContract]
        void SaveSetupAs(string _setupName);

        [OperationContract]
        void MoveResizeCursorToIndication(int _indicationIndex);

        [OperationContract]
        string GetCScanConfiguration();

        [OperationContract]
        string GetName();

        [OperationContract]
        void Start(bool _start);

        [OperationContract]
        void Stop();

        [OperationContract]
        void ChangeSaveDir(string _folder);

        [OperationContract]
        void SaveDataAs(string _filename);

        [OperationContract]
        void AddSpecificPlannedDataFile(string _filename);

        [OperationContract]
        IList<ChannelInfos> GetChannelList();

        [OperationContract]
        IList<ChannelInfos> GetRawChannelList();

        [OperationContract]
        void RenameRawChannels(IDictionary<string, string> _renameMapping);

        [OperationContract]
        void SetMode(ApplicationMode _mode);

        [OperationContract]
        void SetSelectedChannelList(IList<string> _channelsList);

        [OperationContract]
        void SetPortNumber(int _portNumber);
    }

    [ServiceContract(CallbackContract = typeof(IRemoteControlCallback))]
    public interface IInstrumentRemoteControlService
    {
        [OperationContract]
        IList<InstrumentData> GetInstrumentData();

        [OperationContract]
        void Connect(int _id, string _publisherName);

        [OperationContract]
        void Disconnect();

        [OperationContract]
        void Balance();
    }

    [ServiceContract(CallbackContract = typeof(IRemoteControlCallback))]
    public interface IEncoderRemoteControlService
    {
        [OperationContract]
        IList<EncoderData> GetEncoderData();

        [OperationContract]
        void Enable(int _index, bool _enable);

        [OperationContract]
        void SetEncoderData(EncoderData _encoder);
    }

    [ServiceContract(CallbackContract = typeof(IRemoteControlCallback))]
    public interface IScanParametersRemoteControlService
    {
        [OperationContract]
        void SetRequestedAcqRate(double _rate);

        [OperationContract]
        double GetRequestedAcqRate();
    }

    /// <summary>
    /// The named-pipe addresses of one running application, chosen by the GUID it was started with.
    /// Named pipes stay on this machine.
    /// </summary>
    public class SdkRemoteControlUriResolution
    {
        public SdkRemoteControlUriResolution(Guid _guid)
        {
            string root = "net.pipe://localhost/SelrodexCore/" + _guid.ToString("N") + "/";
            ApplicationEndAddress = new EndpointAddress(root + "Application");
            InstrumentEndAddress = new EndpointAddress(root + "Instrument");
            EncoderEndAddress = new EndpointAddress(root + "Encoder");
            ScanParametersEndAddress = new EndpointAddress(root + "ScanParameters");
        }

        public EndpointAddress ApplicationEndAddress { get; }
        public EndpointAddress InstrumentEndAddress { get; }
        public EndpointAddress EncoderEndAddress { get; }
        public EndpointAddress ScanParametersEndAddress { get; }
    }
}
