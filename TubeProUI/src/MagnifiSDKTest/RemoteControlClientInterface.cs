/*
 * Launches or attaches to a running SelrodexCore instance and drives it through four WCF duplex
 * channels over named pipes (application, instrument, encoder and scan parameters), with this
 * object receiving the remote callbacks. Nearly every public method checks IsConnected, forwards
 * one call to a proxy, and turns a timeout or other exception into a console message instead of
 * throwing. Streaming channel data needs this order: GetChannelList fills the cached channel list,
 * SetSelectedChannels stores indexes into that list, and ActivateDataReceivingToggle sends the
 * chosen names and a port to the remote side, then opens a loopback TCP listener. AcceptCallback
 * parses each incoming connection as rows of 4-byte words, one per selected channel, each row
 * followed by a guard word. DataParsingDone then reopens the listener for as long as the toggle
 * stays on.
 */
using Selrodex.Magnifi;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;


namespace MagnifiSDKTest
{
    /// <summary>
    /// With no synchronization context and multiple concurrency, WCF runs the callbacks below on
    /// its own threads, possibly at the same time and while an outgoing call is still waiting.
    /// InstrumentChannelsRenamed handlers therefore run off the caller's thread and must marshal
    /// any UI work themselves.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class RemoteControlClientInterface : IRemoteControlCallback
    {
        /// <summary>
        /// Only StartMagnifi writes this field; every other method reports failures on the console.
        /// </summary>
        public string ErrorMessage;
        /// <summary>
        /// StartMagnifi configures and starts this one Process object. BringToFront looks processes
        /// up by name and does not use it.
        /// </summary>
        private Process newInstance = new Process();

        /// <summary>
        /// Tracks the application proxy only. The Closing, Closed and Faulted handlers just log, so
        /// this stays true after a channel drops, and later calls end in their catch blocks
        /// instead.
        /// </summary>
        public bool IsConnected => m_IApplicationService != null;

        /// <summary>
        /// Puts every SelrodexCore process window in front through the Win32 SetWindowPos call,
        /// passing zero position and size with fixed insert-after and flag values. Any exception is
        /// swallowed, so a missing process or a failed lookup does nothing.
        /// </summary>
        public void BringToFront()
        {
            try
            {
                Process[] unisexProcesses = Process.GetProcessesByName("SelrodexCore");

                foreach (Process curProcess in unisexProcesses)
                {
                    if (curProcess.ProcessName.Equals("SelrodexCore"))
                    {
                        // Process caches its properties, so Refresh makes MainWindowHandle reflect
                        // the window as it is now.
                        curProcess.Refresh();
                        SetWindowPos(curProcess.MainWindowHandle, new IntPtr(-1), 0, 0, 0, 0, 3);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Starts SelrodexCore.exe from the given folder and passes the guid on the command line.
        /// It then polls until the four channels to that instance open and Register succeeds. The
        /// result is true only on that success; on failure the reason is left in ErrorMessage.
        /// </summary>
        public bool StartMagnifi(Guid _param, string _executableFolderPath, string workFolder)
        {
            bool returnValue = false;
            try
            {
                newInstance.StartInfo.FileName = System.IO.Path.Combine(_executableFolderPath, @"SelrodexCore.exe");
                newInstance.StartInfo.WorkingDirectory = _executableFolderPath;
                // Builds arguments of the form -guid=<guid> -debug. The guid is the same value
                // later given to SdkRemoteControlUriResolution, so the started instance and the
                // pipe addresses match.
                newInstance.StartInfo.Arguments = $@"-guid=" + _param + @" -debug";
                newInstance.Start();
                Thread.Sleep(10000); // Time to start the new process before polling.

                bool isConnected = false;
                int numberOfTry = 0;
                string attemptErrorMessage = null;
                // The post-increment compares before counting, so attempts run while the counter
                // is 0 through 29: at most 30 tries, each after a 1 s pause. With the 10 s wait
                // before, a start that never connects takes at least 40 s plus the time of each
                // failed attempt.
                while (numberOfTry++ < 30 && !isConnected)
                {
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                        // A new address resolver and binding are built on every attempt; pipe
                        // security is turned off on the binding.
                        SdkRemoteControlUriResolution uriPool = new SdkRemoteControlUriResolution(_param);
                        NetNamedPipeBinding binding = new NetNamedPipeBinding { Security = { Mode = NetNamedPipeSecurityMode.None } };                        
                        
                        // Passing this as the callback instance sends every server callback on
                        // this channel to the IRemoteControlCallback members below.
                        m_ApplicationChannel = new DuplexChannelFactory<IApplicationRemoteControlService>(this, binding, uriPool.ApplicationEndAddress);
                        m_IApplicationService = m_ApplicationChannel.CreateChannel();
                        ICommunicationObject applicationCommunication = (ICommunicationObject)m_IApplicationService;
                        applicationCommunication.Open();
                        // The handlers are attached after Open returns, so they only report
                        // changes that happen after the channel has opened.
                        applicationCommunication.Closing += Closing;
                        applicationCommunication.Closed += Closed;
                        applicationCommunication.Faulted += Faulted;

                        m_InstrumentChannel = new DuplexChannelFactory<IInstrumentRemoteControlService>(this, binding, uriPool.InstrumentEndAddress);
                        m_IInstrumentService = m_InstrumentChannel.CreateChannel();
                        ICommunicationObject instrumentCommunication = (ICommunicationObject)m_IInstrumentService;
                        instrumentCommunication.Open();
                        instrumentCommunication.Closing += Closing;
                        instrumentCommunication.Closed += Closed;
                        instrumentCommunication.Faulted += Faulted;

                        m_EncoderChannel = new DuplexChannelFactory<IEncoderRemoteControlService>(this, binding, uriPool.EncoderEndAddress);
                        m_IEncoderService = m_EncoderChannel.CreateChannel();
                        ICommunicationObject encoderCommunication = (ICommunicationObject)m_IEncoderService;
                        encoderCommunication.Open();
                        encoderCommunication.Closing += Closing;
                        encoderCommunication.Closed += Closed;
                        encoderCommunication.Faulted += Faulted;

                        m_ScanParametersChannel = new DuplexChannelFactory<IScanParametersRemoteControlService>(this, binding, uriPool.ScanParametersEndAddress);
                        m_IScanParametersService = m_ScanParametersChannel.CreateChannel();
                        ICommunicationObject scanParametersCommunication = (ICommunicationObject)m_IScanParametersService;
                        scanParametersCommunication.Open();
                        scanParametersCommunication.Closing += Closing;
                        scanParametersCommunication.Closed += Closed;
                        scanParametersCommunication.Faulted += Faulted;

                        // The attempt counts as connected only once Register returns. If it
                        // throws, the catch blocks below undo the attempt and the loop may retry.
                        m_IApplicationService.Register();

                        isConnected = true;
                        returnValue = true;
                    }
                    catch (TimeoutException e)
                    {
                        // A timeout ends the retries at once: setting isConnected stops the loop
                        // while returnValue stays false, and ErrorMessage keeps the timeout text.
                        m_IApplicationService = null;
                        m_IInstrumentService = null;
                        m_IEncoderService = null;
                        m_IScanParametersService = null;
                        isConnected = true;// To stop the loop
                        this.ErrorMessage = "Connection timed out, " + "error: " + e.Message;

                    }
                    catch (Exception e)
                    {
                        // Any other exception leaves the loop running. Clearing the proxies keeps
                        // IsConnected false between attempts, and only the latest attempt's
                        // message is kept.
                        m_IApplicationService = null;
                        m_IInstrumentService = null;
                        m_IEncoderService = null;
                        this.ErrorMessage = null;// Prevent from being overwrite by the last exception. If there is one still, it will be set later.
                        attemptErrorMessage = "Connection failed, " + "error: " + e.Message;
                    }
                }
                // Reached when all 30 attempts failed with non-timeout errors, so ErrorMessage
                // reports the last one.
                if (!isConnected && attemptErrorMessage != null)
                    this.ErrorMessage = attemptErrorMessage;
                else if (isConnected)
                {
                    Console.WriteLine("Magnifi started and connected.");
                }
            }
            catch (TimeoutException ex)
            {
                this.ErrorMessage = "Start Magnifi timed out, " + "message: " + ex.Message;
            }
            catch (Exception ex)
            {
                this.ErrorMessage = "Start Magnifi failed, " + "error: " + ex.Message;
            }

            return returnValue;
        }

        /// <summary>
        /// Asks the remote application to stop. The local proxies are not cleared afterwards, so
        /// IsConnected still reports true.
        /// </summary>
        public void StopMagnifi()
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.StopMagnifi();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Stop Magnifi timed out, " + "error: " + ex.Message + ".");
            } 
            catch (Exception ex)
            {
                Console.WriteLine("Stop Magnifi failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Forwards to the application service when the proxy exists. Failures are written to the
        /// console and are not rethrown.
        /// </summary>
        public void HideBackstage()
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.HideBackstage();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Hide Backstage timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Hide Backstage failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Same pattern as HideBackstage, with the opposite remote call.
        /// </summary>
        public void ShowBackstage()
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.ShowBackstage();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Show Backstage timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Show Backstage failed, " + "error: " + ex.Message + ".");
            }
        }

    /// <summary>
    /// Attaches to an instance that is already running and is identified by the guid, without
    /// starting a process. It opens the same four channels in the same order as StartMagnifi, but
    /// tries only once and logs errors instead of setting ErrorMessage.
    /// </summary>
    public bool Connect(Guid _param)
        {
            bool returnValue = false;

            try
            {
                SdkRemoteControlUriResolution uriPool = new SdkRemoteControlUriResolution(_param);
                 NetNamedPipeBinding binding = new NetNamedPipeBinding { Security = { Mode = NetNamedPipeSecurityMode.None } };
                
                m_ApplicationChannel = new DuplexChannelFactory<IApplicationRemoteControlService>(this, binding, uriPool.ApplicationEndAddress);
                m_IApplicationService = m_ApplicationChannel.CreateChannel();
                ICommunicationObject applicationCommunication = (ICommunicationObject)m_IApplicationService;
                applicationCommunication.Open();
                applicationCommunication.Closing += Closing;
                applicationCommunication.Closed += Closed;
                applicationCommunication.Faulted += Faulted;

                m_InstrumentChannel = new DuplexChannelFactory<IInstrumentRemoteControlService>(this, binding, uriPool.InstrumentEndAddress);
                m_IInstrumentService = m_InstrumentChannel.CreateChannel();
                ICommunicationObject instrumentCommunication = (ICommunicationObject)m_IInstrumentService;
                instrumentCommunication.Open();
                instrumentCommunication.Closing += Closing;
                instrumentCommunication.Closed += Closed;
                instrumentCommunication.Faulted += Faulted;

                m_EncoderChannel = new DuplexChannelFactory<IEncoderRemoteControlService>(this, binding, uriPool.EncoderEndAddress);
                m_IEncoderService = m_EncoderChannel.CreateChannel();
                ICommunicationObject encoderCommunication = (ICommunicationObject)m_IEncoderService;
                encoderCommunication.Open();
                encoderCommunication.Closing += Closing;
                encoderCommunication.Closed += Closed;
                encoderCommunication.Faulted += Faulted;

                m_ScanParametersChannel = new DuplexChannelFactory<IScanParametersRemoteControlService>(this, binding, uriPool.ScanParametersEndAddress);
                m_IScanParametersService = m_ScanParametersChannel.CreateChannel();
                ICommunicationObject scanParametersCommunication = (ICommunicationObject)m_IScanParametersService;
                scanParametersCommunication.Open();
                scanParametersCommunication.Closing += Closing;
                scanParametersCommunication.Closed += Closed;
                scanParametersCommunication.Faulted += Faulted;

                // This is set after Register. If Register throws, the catch nulls the services
                // and returns false.
                m_IApplicationService.Register();                
                returnValue = true;
            }
            catch (TimeoutException e)
            {
                // Clearing all four proxies makes IsConnected false, so the wrappers refuse calls
                // until a later connect succeeds.
                m_IApplicationService = null;
                m_IInstrumentService = null;
                m_IEncoderService = null;
                m_IScanParametersService = null;
                Console.WriteLine("Connection timed out, " + "error: " + e.Message + ".");

            }
            catch (Exception e)
            {
                m_IApplicationService = null;
                m_IInstrumentService = null;
                m_IEncoderService = null;
                m_IScanParametersService = null;
                Console.WriteLine("Connection failed, " + "error: " + e.Message + ".");
            }

            return returnValue;
        }

        
        /// <summary>
        /// Forwards to the application service and logs any timeout or failure.
        /// </summary>
        public void Minimize()
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.Minimize();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Minimize timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Minimize failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// The flag is passed through unchanged to the remote Restore.
        /// </summary>
        public void Restore(bool _isToBeOnTop)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.Restore(_isToBeOnTop);

                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Restore timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Restore failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Position, size and repaint flag go to the remote side as given; no range checks are made
        /// here.
        /// </summary>
        public void Move(int _x, int _y, int _width, int _height, bool _isToBeRepainted)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.Move(_x, _y, _width, _height, _isToBeRepainted);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Move timed out, " + "error: " + ex.Message + ".");

            }
            catch (Exception ex)
            {
                Console.WriteLine("Move failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function loads a data by the file name
        /// </summary>
        /// <param name="_setupName">the name of the setup (no path)</param>
        public void LoadData(string _setupName)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.LoadData(_setupName);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Load Data timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Load Data failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function loads a setup by the file name
        /// </summary>
        /// <param name="_setupName">the name of the setup (no path)</param>
        public void LoadSetup(string _setupName)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.LoadSetup(_setupName);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Load Setup timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Load Setup failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function saves the current into the same file name
        /// </summary>
        public void SaveSetup()
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.SaveSetup();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Save Setup timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Save Setup failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function saves the current into the same setup file, but with a different file name
        /// </summary>
        /// <param name="_setupName">file path of setup (no extension)</param>
        public void SaveSetupAs(string _setupName)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.SaveSetupAs(_setupName);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Save Setup timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Save Setup failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function moves and resize the cursor in the
        /// userdefined bar graph to the given indication.
        /// To be called before a user report generation
        /// </summary>
        /// <param name="_indicationIndex">index of the indication</param>
        public void MoveResizeCursorToIndication(int _indicationIndex)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.MoveResizeCursorToIndication(_indicationIndex);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Move Resize Cursor to Indication timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Move Resize Cursor to Indication , " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function returns the c-scan configuration in XML string
        /// </summary>
        /// <returns>Xml string representing a CScan Configuration</returns>
        public string GetCScanConfiguration()
        {
            // Null is the result for both the not-connected path and the failure path.
            string configuration = null;
            try
            {
                if (IsConnected)
                {
                    configuration = m_IApplicationService.GetCScanConfiguration();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Get CScan Configuration timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Get CScan Configuration failed, " + "error: " + ex.Message + ".");
            }

            return configuration;
        }

        /// <summary>
        /// This function returns the name of the current loaded setup
        /// </summary>
        /// <returns>Actual name given to the current setup</returns>
        public string GetName()
        {
            string result = "";
            try
            {
                if (IsConnected)
                {
                    result = m_IApplicationService.GetName();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Get Name timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Get Name failed, " + "error: " + ex.Message + ".");
            }
            return result;
        }

        /// <summary>
        /// This function starts acquisition
        /// </summary>
        public void Start()
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.Start(true);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Start Acquisition timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Start Acquisition failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function stops acquisition
        /// </summary>
        public void Stop()
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.Stop();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Stop Acquisition timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Stop Acquisition failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function change save directory
        /// </summary>
        /// <param name="_folder">the folder path</param>
        public void ChangeSaveDir(string _folder)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.ChangeSaveDir(_folder);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Change Save Directory timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Change Save Directory failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function call Magnifi to get the Instruments data
        /// </summary>
        /// <returns>The Instruments data</returns>
        public IList<InstrumentData> GetInstruments()
        {
            IList<InstrumentData> instruments = new List<InstrumentData>();
            try
            {
                if (IsConnected)
                {
                    instruments = m_IInstrumentService.GetInstrumentData();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Get Instruments timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Get Instruments failed, " + "error: " + ex.Message + ".");
            }

            return instruments;
        }

        /// <summary>
        /// This function call Magnifi to Connect the Instrument
        /// </summary>
        public void Connect(int _id, string _publisherName)
        {
            try
            {
                if (IsConnected)
                {
                    m_IInstrumentService.Connect(_id, _publisherName);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Connect timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Connect failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function call Magnifi to Disconnect the Instrument
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (IsConnected)
                {
                    m_IInstrumentService.Disconnect();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Disconnect timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Disconnect failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function send Balance request to Magnifi
        /// </summary>
        public void Balance()
        {
            try
            {
                if (IsConnected)
                {
                    m_IInstrumentService.Balance();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Balance timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Balance failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Save acquisition data to the given filename
        /// </summary>
        /// <param name="_filename">the filename (with path)</param>
        public void SaveDataAs(string _filename)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.SaveDataAs(_filename);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Save Data timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Save Data failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// The function add a specific planned data file name
        /// </summary>
        /// <param name="_filename">the name of the planned data file (no path)</param>
        public void AddSpecificPlannedDataFile(string _filename)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.AddSpecificPlannedDataFile(_filename);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Add Specific Planned DataFile timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Add Specific Planned DataFile failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function reads the current encoders parameters
        /// </summary>
        public IList<EncoderData> GetData()
        {
            IList<EncoderData> encoders = null;
            try
            {
                if (IsConnected)
                {
                    encoders = m_IEncoderService.GetEncoderData();
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Get Data timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Get Data failed, " + "error: " + ex.Message + ".");
            }

            return encoders;
        }

        /// <summary>
        /// This function enables a specific encoder
        /// </summary>
        /// <param name="_index">Encoder index</param>
        public void Enable(int _index)
        {
            try
            {
                if (IsConnected)
                {
                    m_IEncoderService.Enable(_index, true);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Enable Encoder timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Enable Encoder failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function disables a specific encoder
        /// </summary>
        /// <param name="_index">Encoder index</param>
        public void Disable(int _index)
        {
            try
            {
                if (IsConnected)
                {
                    m_IEncoderService.Enable(_index, false);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Disable Encoder timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Disable Encoder failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// This function writes the given encoder to magnifi
        /// </summary>
        /// <param name="_encoder">EncoderData to write</param>
        public void SetData(EncoderData _encoder)
        {
            try
            {
                if (IsConnected)
                {
                    m_IEncoderService.SetEncoderData(_encoder);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Set Data timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Set Data failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Renvoie la liste des canaux de l'instrument (renames) et leurs propriétés
        /// </summary>
        /// <returns>Liste des canaux renames</returns>
        public IList<ChannelInfos> GetChannelList()
        {
            if (IsConnected)
            {
                m_ChannelsList = m_IApplicationService.GetChannelList();
            }
            else
                Console.WriteLine("Application not connected.");

            return m_ChannelsList;
        }

        /// <summary>
        /// Renvoie la liste des canaux de l'instrument (non renames) et leurs propriétés
        /// </summary>
        /// <returns>Liste des canaux non renames</returns>
        public IList<ChannelInfos> GetInstrumentChannelList()
        {
            if (IsConnected)
            {
                return m_IApplicationService.GetRawChannelList();
            }
            else
                Console.WriteLine("Application not connected.");

            return null;
        }

        /// <summary>
        /// Raised from the Success callback when the remote side reports the rename operation, so
        /// it fires on a WCF thread after the remote work is done.
        /// </summary>
        public event EventHandler InstrumentChannelsRenamed;
        /// <summary>
        /// Permet de renommer les canaux d'un instrument
        /// </summary>
        /// <param name="_renameMapping">Correspondance des noms d'origine versus ceux à renommer</param>
        public void RenameInstrumentChannels(IDictionary<string, string> _renameMapping)
        {
            m_IApplicationService.RenameRawChannels(_renameMapping);
        }

        /// <summary>
        /// Permet de s'abonner à certain canaux réceptionnés en utilisant l'interface DownstreamDataEntry
        /// </summary>
        /// <param name="_channelsList">Liste des index correspondant aux canaux désirés</param>
        public void SetSelectedChannels(IList<int> _channelsList)
        {
            if (IsConnected)
            {
                m_CurrentlySelectedChannelsIndexes = _channelsList;
            }
        }

        /// <summary>
        /// Permet d'afficher les canaux sélectionnés en utilisant l'interface DownstreamDataEntry
        /// </summary>
        /// <returns>True if the Port is opened and the socket is mapped</returns>
        public bool ActivateDataReceivingToggle()
        {
            if (m_DataReceivingToggle)
                return false;
            return m_DataReceivingToggle = InitDataReception();
        }

        /// <summary>
        /// Permet de désactiver l'affichage des canaux sélectionnés en utilisant l'interface DownstreamDataEntry
        /// </summary>
        /// <returns>True if the Port closed at the end of the method</returns>
        public bool DeactivateDataReceivingToggle()
        {
            m_DataFetchingSocket?.Close();
            m_DataReceivingToggle = false;
            return m_DataReceivingToggle;
        }

        /// <summary>
        /// Has no IsConnected check. A null proxy, a parse error or a remote failure all end in the
        /// same console message.
        /// </summary>
        public void SetRequestedAcqRate(string _requestedAcqRate)
        {
            try
            {
                // Parsing uses the invariant culture, matching GetRequestedAcqRate, which formats
                // with the invariant culture.
                double val = Convert.ToDouble(_requestedAcqRate, CultureInfo.InvariantCulture);
                m_IScanParametersService.SetRequestedAcqRate(val);
            }
            catch (Exception e)
            {
                Console.WriteLine("Could not set requested acq rate. Error: " + e);
            }
        }

        /// <summary>
        /// Returns an empty string on any failure. Otherwise it formats the value with the
        /// invariant culture, so SetRequestedAcqRate can read it back.
        /// </summary>
        public string GetRequestedAcqRate()
        {
            string result = "";
            try
            {
                result = m_IScanParametersService.GetRequestedAcqRate().ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                Console.WriteLine("Could not get requested acq rate. Error: " + e);
            }

            return result;
        }

        /// <summary>
        /// Shortcut for SetMode with the setup mode.
        /// </summary>
        public void SetSetupMode()
        {
            SetMode(ApplicationMode.Setup);
        }

        /// <summary>
        /// Shortcut for SetMode with the acquisition mode.
        /// </summary>
        public void SetAcquisitionMode()
        {
            SetMode(ApplicationMode.Acquisition);
        }

        /// <summary>
        /// Both shortcuts above go through this single guarded call.
        /// </summary>
        public void SetMode(ApplicationMode _mode)
        {
            try
            {
                if (IsConnected)
                {
                    m_IApplicationService.SetMode(_mode);
                }
                else
                    Console.WriteLine("Application not connected.");
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine("Set Mode timed out, " + "error: " + ex.Message + ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Set Mode failed, " + "error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Arms one round of data reception: it maps the selected indexes to sample names, tells
        /// the remote side which channels to stream and which port to use, then listens on that
        /// loopback port for a single connection. It runs from ActivateDataReceivingToggle and
        /// again from DataParsingDone after each connection ends.
        /// </summary>
        private bool InitDataReception()
        {
            bool returnValue = true; // return Failure only if returnValue == false
            // Both conditions must hold. The else branch below logs which one failed and returns
            // false.
            if (IsConnected && m_CurrentlySelectedChannelsIndexes.Count != 0)
            {
                IList<string> channelsList = new List<string>();
                foreach (int val in m_CurrentlySelectedChannelsIndexes)
                {
                    // Indexes are looked up in the cache filled by GetChannelList. An index
                    // outside it throws here, outside the try below, so the exception reaches the
                    // caller.
                    channelsList.Add(m_ChannelsList[val].SampleName);
                }
                m_IApplicationService.SetSelectedChannelList(channelsList);
                // The remote side is told the port before the local listener exists, and the same
                // PortNumber constant is used for the bind below.
                m_IApplicationService.SetPortNumber(PortNumber);
                try
                {
                    var localEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), PortNumber);
                    m_DataFetchingSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    m_DataFetchingSocket.Bind(localEndPoint);
                    // A backlog of 1 and a single BeginAccept mean one connection is handled per
                    // arming. The next one needs DataParsingDone to re-arm.
                    m_DataFetchingSocket.Listen(1);
                    m_DataFetchingSocket.BeginAccept(AcceptCallback, m_DataFetchingSocket);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Socket initialization error : " + e);
                    returnValue = false;
                }
            }
            else
            {
                Console.WriteLine(IsConnected ? "No channels selected." : "Application not connected.");
                returnValue = false;
            }
            return returnValue;
        }

        #region RemoteAPI
        /// <summary>
        /// Logs every successful operation. An exact match on the operation string is what turns a
        /// rename confirmation into the InstrumentChannelsRenamed event, so changing that text on
        /// either side stops the event.
        /// </summary>
        void IRemoteControlCallback.Success(string _operation)
        {
            Console.WriteLine(_operation + " completed.");


            if (_operation == "Rename channels")
            {
                InstrumentChannelsRenamed?.Invoke(this, null);
            }
        }
        /// <summary>
        /// Remote result messages are written to the console as they arrive.
        /// </summary>
        void IRemoteControlCallback.Result(string _message)
        {
            Console.WriteLine(_message);
        }
        /// <summary>
        /// Remote failures are written to the console only; no state here changes.
        /// </summary>
        void IRemoteControlCallback.Failure(string _operation, string _errorMessage)
        {
            Console.WriteLine(_operation + " failed, " + "error message = " + _errorMessage + ".");
        }
        /// <summary>
        /// Logged only; acquisition state is not tracked locally.
        /// </summary>
        void IRemoteControlCallback.AcquisitionStarting()
        {
            Console.WriteLine("Acquisition Starting Event Received.");
        }
        /// <summary>
        /// Logged only, like AcquisitionStarting.
        /// </summary>
        void IRemoteControlCallback.AcquisitionStopped()
        {
            Console.WriteLine("Acquisition Stopped Event Received.");

        }
        #endregion

        #region Private events
        /// <summary>
        /// Shared by all four channels, so the message does not say which channel is closing.
        /// </summary>
        private void Closing(object _sender, EventArgs _e)
        {
            Console.WriteLine("Connection closing...");
        }
        /// <summary>
        /// Logs only. The proxies are not cleared, so IsConnected does not change when a channel
        /// closes.
        /// </summary>
        private void Closed(object _sender, EventArgs _e)
        {
            Console.WriteLine("Connection closed.");
        }
        /// <summary>
        /// Logs only. A faulted channel still leaves IsConnected true.
        /// </summary>
        private void Faulted(object _sender, EventArgs _e)
        {
            Console.WriteLine("Connection failed.");
        }
        #endregion

        #region DataTransfer
        /// <summary>
        /// Handles one accepted connection until the peer closes it or a guard word is wrong. Each
        /// row holds one 4-byte word per selected channel, in selection order, followed by
        /// GuardValue. An Int16 channel's word holds two 16-bit values and an Int32 channel's word
        /// holds one 32-bit value, both read in host byte order. Example: for selected types Int16
        /// then Int32, a row is 12 bytes: a pair, a sample, then the guard.
        /// </summary>
        private void AcceptCallback(IAsyncResult ar)
        {
            Socket handler;

            try
            {
                var listener = (Socket)ar.AsyncState;
                handler = listener.EndAccept(ar);
            }
            catch (Exception)
            {
                return; // Manual close causes an exception because EndAccept is looking for the opposite endpoint.
            }
            // Counts words that reached the end of the switch, including words for channels of
            // unknown type, but not words whose parsing threw.
            int dataCounter = 0; // Entries received from client
            List<List<Pair>> pairs = new List<List<Pair>>();
            List<List<int>> samples = new List<List<int>>();
            int bytesRec;
            byte[] bytes = new byte[1024];
            // The count is read once when the connection starts, so changing the selection during
            // a connection does not change how rows are split.
            int channelCount = m_CurrentlySelectedChannelsIndexes.Count;
            int indexRow = 0; // Counter for data received
            int indexPair = 0; // List index for pairs list
            int indexSample = 0; // List index for samples list
            // Makes one list per selected channel, per type, in selection order. Example: types
            // Int32, Int16, Int32 give two sample lists and one pair list, so one row fills
            // samples[0], pairs[0] and samples[1]. Other types get no list.
            for (int i = 0; i < channelCount; i++)
            {
                switch (m_ChannelsList[m_CurrentlySelectedChannelsIndexes[i]].SampleType)
                {
                    case "Int16":
                        pairs.Add(new List<Pair>());
                        break;
                    case "Int32":
                        samples.Add(new List<int>());
                        break;
                }
            }
            // indexRow, indexPair and indexSample carry over between reads, so a row may span two
            // receives of the 1024-byte buffer.
            do
            {
                bytesRec = 0;
                int singleRecieve;
                try
                {
                    // Reads into the rest of the buffer until the total is a multiple of 4, so no
                    // word is split across reads. A zero-byte read means the peer closed, and it
                    // also ends this loop.
                    do
                    {
                        singleRecieve = handler.Receive(bytes, bytesRec, bytes.Length - bytesRec, SocketFlags.None);
                        bytesRec += singleRecieve;
                    } while (bytesRec % 4 != 0 && singleRecieve != 0);
                }
                catch (Exception e)
                {
                    // After a receive error, bytesRec keeps what was read before the error and
                    // that part is still parsed.
                    Console.WriteLine("Socket Connection Lost : " + e);
                }
                int count = 0;
                while (count < bytesRec)
                {
                    // Positions 0 to channelCount-1 of a row are data words; the word after them
                    // must be the guard.
                    if (indexRow < channelCount)
                    {
                        int curCounter = m_CurrentlySelectedChannelsIndexes[indexRow];
                        ChannelInfos channel = m_ChannelsList[curCounter];
                        try
                        {
                            switch (channel.SampleType)
                            {
                                // One 32-bit word becomes two 16-bit halves: the lower address
                                // goes to Real and the next two bytes go to Img.
                                case "Int16":
                                    Pair pair;
                                    pair.Real = BitConverter.ToInt16(bytes, count);
                                    pair.Img = BitConverter.ToInt16(bytes, count + 2);
                                    pairs[indexPair].Add(pair);
                                    indexPair++;
                                    break;
                                case "Int32":
                                    int sample = BitConverter.ToInt32(bytes, count);
                                    samples[indexSample].Add(sample);
                                    indexSample++;
                                    break;
                                // A channel of unknown type still uses up its 4 bytes, so the rows
                                // stay aligned.
                                default:
                                    Console.WriteLine("Parsing Data failed.");
                                    break;
                            }
                            dataCounter++;
                        }
                        catch
                        {
                            Console.WriteLine("Parsing Data failed.");
                        }
                        // The row index and the byte offset advance even after a parsing error, so
                        // the following words are still read at the right positions.
                        indexRow++;
                        count = count + 4;
                    }
                    else if (BitConverter.ToInt32(bytes, count) == GuardValue)
                    {
                        count += 4;
                        indexRow = 0;
                        indexPair = 0;
                        indexSample = 0;
                    }
                    else
                    {
                        // A mismatch means the stream is out of step. The connection is dropped
                        // and the rest of its data is discarded, then DataParsingDone re-arms if
                        // the toggle is still on.
                        Console.WriteLine("Guard verification failed.");
                        DataParsingDone(handler);
                        return;
                    }
                }
            } while (bytesRec != 0);
            // Only reached when the peer closes normally; the guard-failure path returns before
            // this line.
            Console.WriteLine("Entries Received : " + dataCounter);
            DataParsingDone(handler);
        }
        /// <summary>
        /// Closes both the accepted connection and the listener, then re-arms reception if it is
        /// still active. This lets the application connect again with the current selection. The result of
        /// InitDataReception is ignored here, so m_DataReceivingToggle is not updated.
        /// </summary>
        private void DataParsingDone(Socket _handler)
        {
            _handler.Close();
            m_DataFetchingSocket.Close();
            if (m_DataReceivingToggle)
                InitDataReception();
        }
        /// <summary>
        /// Win32 import used by BringToFront.
        /// </summary>
        [DllImport("user32")]
        static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwnd2, int x, int y, int cx, int cy, int flags);
        #endregion

        #region Private variables 
        /// <summary>
        /// The word expected after each complete row of channel data; its value must match what the
        /// remote sender writes.
        /// </summary>
        private const int GuardValue = 252645135;
        /// <summary>
        /// Loopback TCP port sent to the remote side and bound locally; both sides must agree on
        /// it.
        /// </summary>
        private const int PortNumber = 13000;
        /// <summary>
        /// A non-null value here is what IsConnected reports.
        /// </summary>
        private IApplicationRemoteControlService m_IApplicationService;
        private IInstrumentRemoteControlService m_IInstrumentService;
        private IEncoderRemoteControlService m_IEncoderService;
        private IScanParametersRemoteControlService m_IScanParametersService;
        /// <summary>
        /// The factories are kept in fields so the channels they created stay reachable.
        /// </summary>
        private ChannelFactory<IApplicationRemoteControlService> m_ApplicationChannel;
        private ChannelFactory<IInstrumentRemoteControlService> m_InstrumentChannel;
        private ChannelFactory<IEncoderRemoteControlService> m_EncoderChannel;
        private ChannelFactory<IScanParametersRemoteControlService> m_ScanParametersChannel;
        /// <summary>
        /// True while reception should be re-armed after each finished connection. Only
        /// ActivateDataReceivingToggle and DeactivateDataReceivingToggle change it.
        /// </summary>
        private bool m_DataReceivingToggle;
        /// <summary>
        /// The current listener. Each call to InitDataReception replaces it with a new socket.
        /// </summary>
        private Socket m_DataFetchingSocket;
        /// <summary>
        /// Cache filled by GetChannelList; selected indexes point into it.
        /// </summary>
        private IList<ChannelInfos> m_ChannelsList = new List<ChannelInfos>();
        /// <summary>
        /// Positions in m_ChannelsList chosen through SetSelectedChannels. Starts empty, so data
        /// reception cannot be activated until a selection is made.
        /// </summary>
        private IList<int> m_CurrentlySelectedChannelsIndexes = new List<int>();
        #endregion
    }
}
