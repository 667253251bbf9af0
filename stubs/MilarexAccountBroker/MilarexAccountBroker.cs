// A stand-in for the Milarex Account broker, which can't be had here. Nobody is signed in, so what
// only the Milarex Account server could answer comes back empty, null or false; as a licence
// server stand-in it refuses every licence, and nothing makes it grant one. What the broker keeps
// for its own clients (sessions with their callbacks, saved licence selections, Workbench
// processes) it keeps for real, in memory. Its one setting is the account server address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Milarex.Libraries.Notification;

namespace Milarex.AccountServices.Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MilarexAccountBroker : IMilarexAccountService
    {
        private class Session
        {
            public int ProcessId;
            public IMilarexAccountServiceCallbackInterface Callback;
            public string CultureCode;
            public IntPtr ParentWindow;
        }

        private class WorkbenchProcess
        {
            public IMilarexAccountWorkbenchRemoteApplicationInstance ActiveApplication;
            public List<IMilarexAccountWorkbenchRemoteApplicationInstance> RunningApplications = new List<IMilarexAccountWorkbenchRemoteApplicationInstance>();
        }

        private readonly Uri serverAddress;
        private readonly object sync = new object();
        private readonly Dictionary<int, Session> sessions = new Dictionary<int, Session>();
        private readonly Dictionary<int, WorkbenchProcess> workbenchProcesses = new Dictionary<int, WorkbenchProcess>();
        private List<ProductLicense> savedSelections = new List<ProductLicense>();
        private int lastSessionId;

        public MilarexAccountBroker(Uri serverAddress)
        {
            this.serverAddress = serverAddress;
        }

        private static IMilarexAccountServiceCallbackInterface CallerCallback()
        {
            return OperationContext.Current.GetCallbackChannel<IMilarexAccountServiceCallbackInterface>();
        }

        private Session FindSession(int processId, int sessionId)
        {
            Session session;
            return sessions.TryGetValue(sessionId, out session) && session.ProcessId == processId ? session : null;
        }

        private static MilarexAccountReturnValue<bool> Refuse(string operation)
        {
            return new MilarexAccountReturnValue<bool> { Value = false, ErrorMessage = operation + " needs a licence server, and none is available." };
        }

        public bool ValidateServiceConnection()
        {
            return true;
        }

        public int? ConnectSession(int processId, SessionConnectionParams connectionParams)
        {
            var callback = CallerCallback();
            if (!callback.ValidateCallbackConnection())
            {
                return null;
            }
            lock (sync)
            {
                var sessionId = ++lastSessionId;
                sessions[sessionId] = new Session { ProcessId = processId, Callback = callback, CultureCode = connectionParams?.CultureCode };
                return sessionId;
            }
        }

        public void DisconnectSession(int processId, int sessionId)
        {
            lock (sync)
            {
                if (FindSession(processId, sessionId) != null)
                {
                    sessions.Remove(sessionId);
                }
            }
        }

        public void DisconnectAllSessionsForProcess(int processId)
        {
            lock (sync)
            {
                foreach (var sessionId in sessions.Where(s => s.Value.ProcessId == processId).Select(s => s.Key).ToList())
                {
                    sessions.Remove(sessionId);
                }
            }
        }

        public void RequestCloseSessionOnDisconnect(int processId, int sessionId)
        {
            var channel = OperationContext.Current.Channel;
            channel.Closed += (sender, e) => DisconnectSession(processId, sessionId);
            channel.Faulted += (sender, e) => DisconnectSession(processId, sessionId);
        }

        public void ReconnectSessionsForProcess(int processId)
        {
            var callback = CallerCallback();
            lock (sync)
            {
                foreach (var session in sessions.Values.Where(s => s.ProcessId == processId))
                {
                    session.Callback = callback;
                }
            }
        }

        public bool IsMilarexAccountServerAvailable()
        {
            return false;
        }

        public MilarexAccountReturnValue<BrokerLicenseSessionInfo> GetLicenseForProduct(int processId, int sessionId, MilarexAccountProductInfo productInfo, LicenseCreationParams licenseCreationParams)
        {
            return new MilarexAccountReturnValue<BrokerLicenseSessionInfo> { ErrorMessage = "No licence is available for " + productInfo.ProductName + "." };
        }

        public MilarexAccountReturnValue<bool> HotswapLicense(int processId, int webSessionId, int licenseSessionId)
        {
            return Refuse("HotswapLicense");
        }

        public MilarexAccountReturnValue<bool> SafelyEjectDongle(int processId, int webSessionId, LicenseSource dongle)
        {
            return Refuse("SafelyEjectDongle");
        }

        public MilarexAccountReturnValue<bool> GoOffline(int processId, int webSessionId, DateTimeOffset expiryDate, LicenseSource licenseSource)
        {
            return Refuse("GoOffline");
        }

        public void ReleaseLicense(int processId, int licenseSessionId)
        {
            // No licence is ever handed out, so there is none to release.
        }

        public MilarexAccountReturnValue<bool> BorrowLicense(int processId, int sessionId, BorrowLicenseParams borrowLicenseParams)
        {
            return Refuse("BorrowLicense");
        }

        public MilarexAccountReturnValue<bool> ReturnBorrowedLicense(int processId, int sessionId, string licenseSessionId)
        {
            return Refuse("ReturnBorrowedLicense");
        }

        public MilarexAccountReturnValue<bool> ReturnBorrowedLicense(int processId, int sessionId, ReturnBorrowedLicenseParameters parameters)
        {
            return Refuse("ReturnBorrowedLicense");
        }

        public MilarexAccountReturnValue<bool> ImportBorrowedLicense(int processId, int sessionId, byte[] licenseFileZip)
        {
            return Refuse("ImportBorrowedLicense");
        }

        public MilarexAccountReturnValue<bool> ExportBorrowedLicense(int processId, int sessionId, string fileName)
        {
            return Refuse("ExportBorrowedLicense");
        }

        public bool HasBorrowedApplicationId(int processId, int sessionId, string applicationId)
        {
            return false;
        }

        public void RefreshBorrowedLicenses(int processId, int sessionId)
        {
            // Nothing is ever borrowed, so there is nothing to reload.
        }

        public List<BorrowedLicense> GetBorrowedLicenses(int processId, int sessionId)
        {
            return new List<BorrowedLicense>();
        }

        public List<LicenseSource> GetAvailableLicenseSources(int processId, int sessionId)
        {
            return new List<LicenseSource>();
        }

        public bool LicenseSourceHasSpaceAvailable(int processId, string licenseSourceId, uint count)
        {
            return false;
        }

        public List<MilarexAccountGroupInfo> GetGroups(int processId, int sessionId, bool forceRefresh)
        {
            return new List<MilarexAccountGroupInfo>();
        }

        public List<MilarexAccountGroupInfo> GetGroups(int processId, int sessionId, GetGroupsParameters parameters)
        {
            return new List<MilarexAccountGroupInfo>();
        }

        public string GetProxyInformation()
        {
            return string.Empty;
        }

        public void UpdateCultureCode(int processId, int sessionId, string cultureCode)
        {
            lock (sync)
            {
                var session = FindSession(processId, sessionId);
                if (session != null)
                {
                    session.CultureCode = cultureCode;
                }
            }
        }

        public void UpdateParentWindow(int processId, int sessionId, IntPtr parentWindow)
        {
            lock (sync)
            {
                var session = FindSession(processId, sessionId);
                if (session != null)
                {
                    session.ParentWindow = parentWindow;
                }
            }
        }

        public List<MilarexAccountLicenseEntitlementInfo> GetAllEntitlements(int processId, int sessionId, bool forceRefresh)
        {
            return new List<MilarexAccountLicenseEntitlementInfo>();
        }

        public List<MilarexAccountLicenseEntitlementInfo> GetAllEntitlements(int processId, int sessionId, GetAllEntitlementsParameters parameters)
        {
            return new List<MilarexAccountLicenseEntitlementInfo>();
        }

        public MilarexAccountLicenseSessionRules GetSessionRules(int processId, int sessionId)
        {
            return new MilarexAccountLicenseSessionRules();
        }

        public List<ProductLicense> GetSavedProductLicenseSelections(int processId, int sessionId)
        {
            lock (sync)
            {
                return new List<ProductLicense>(savedSelections);
            }
        }

        public List<ProductLicense> GetCurrentTransientLicenses(int processId, int sessionId)
        {
            return new List<ProductLicense>();
        }

        public void SetSavedProductLicenseSelections(int processId, int sessionId, List<ProductLicense> selections)
        {
            lock (sync)
            {
                savedSelections = new List<ProductLicense>(selections ?? new List<ProductLicense>());
            }
        }

        public void UpdateSavedProductLicenseSelections(int processId, int sessionId, UpdateSavedProductLicenseSelectionsParameters parameters)
        {
            SetSavedProductLicenseSelections(processId, sessionId, parameters.Selections);
        }

        public BrokerSupportInfo CreateSupportCase(int processId, int sessionId, CreateSupportCaseParameters parameters)
        {
            return null;
        }

        public BrokerSupportInfo GetSupportCase(int processId, int sessionId, string caseId)
        {
            return null;
        }

        public BrokerSupportInfo GetSupportCase(int processId, int sessionId, GetSupportCaseParameters parameters)
        {
            return null;
        }

        public List<BrokerSupportInfo> GetSupportCases(int processId, int sessionId, bool openCasesOnly = false, DateTimeOffset? casesSinceDateOnly = null)
        {
            return new List<BrokerSupportInfo>();
        }

        public List<BrokerSupportInfo> GetSupportCases(int processId, int sessionId, GetSupportCasesParameters parameters)
        {
            return new List<BrokerSupportInfo>();
        }

        public bool AttachFile(int processId, int sessionId, AttachFileParameters parameters)
        {
            return false;
        }

        public bool CreateSupportCaseFileMessage(int processId, int sessionId, string caseId, string fileName)
        {
            return false;
        }

        public List<MilarexAccountApplicationId> GetSupportApplications(int processId, int sessionId, GetSupportApplicationsParameters parameters)
        {
            return new List<MilarexAccountApplicationId>();
        }

        public string GetMilarexAccountBrokerLicenseFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Milarex");
        }

        public string GetMilarexAccountBrokerLocalFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Milarex");
        }

        public string GetMilarexAccountBrokerRoamingFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Milarex");
        }

        public List<BrokerDownloadChannelInfo> GetDownloadChannels(int processId, int sessionId)
        {
            return new List<BrokerDownloadChannelInfo>();
        }

        public List<BrokerDownloadChannelInfo> GetDownloadChannels(int processId, int sessionId, GetDownloadChannelsParameters parameters)
        {
            return new List<BrokerDownloadChannelInfo>();
        }

        public List<BrokerDownloadInfo> GetDownloadsFromChannel(int processId, int sessionId, string downloadsUri)
        {
            return new List<BrokerDownloadInfo>();
        }

        public List<BrokerDownloadInfo> GetDownloadsFromChannel(int processId, int sessionId, GetDownloadsFromChannelParameters parameters)
        {
            return new List<BrokerDownloadInfo>();
        }

        public List<BrokerDownloadInfo> GetDownloadsForUser(int processId, int sessionId)
        {
            return new List<BrokerDownloadInfo>();
        }

        public List<BrokerDownloadInfo> GetDownloadsForUser(int processId, int sessionId, GetDownloadsForUserParameters parameters)
        {
            return new List<BrokerDownloadInfo>();
        }

        public BrokerDownloadInfoFull GetFullDownloadInfoFromDownload(int processId, int sessionId, string downloadUri)
        {
            return null;
        }

        public BrokerDownloadInfoFull GetFullDownloadInfoFromDownload(int processId, int sessionId, GetFullDownloadInfoFromDownloadParameters parameters)
        {
            return null;
        }

        public BrokerDownloadRules GetDownloadRules(int processId, int sessionId)
        {
            return new BrokerDownloadRules { DownloadsEnable = false };
        }

        public BrokerDownloadRules GetDownloadRules(int processId, int sessionId, GetDownloadRulesParameters parameters)
        {
            return GetDownloadRules(processId, sessionId);
        }

        public string GetRedirectDownloadUri(int processId, int sessionId, string downloadUri)
        {
            // There is no download server to redirect to.
            return downloadUri;
        }

        public string GetRedirectDownloadUri(int processId, int sessionId, GetRedirectDownloadUriParameters parameters)
        {
            return GetRedirectDownloadUri(processId, sessionId, parameters.DownloadUri);
        }

        public MilarexAccountLinks GetMilarexAccountLinks(int processId, int sessionId)
        {
            return new MilarexAccountLinks { Login = new Uri(serverAddress, "login"), Register = new Uri(serverAddress, "register") };
        }

        public MilarexPolicyLinks GetMilarexPolicyLinks(int processId, int sessionId)
        {
            return new MilarexPolicyLinks { Privacy = new Uri(serverAddress, "privacy"), Telemetry = new Uri(serverAddress, "telemetry") };
        }

        public string GetMilarexAccountUserName(int processId, int sessionId)
        {
            return null;
        }

        public string GetLastMilarexAccountUserName()
        {
            return null;
        }

        public bool GetIsUsingDefaultServer()
        {
            // The server is always the address given to the constructor.
            return false;
        }

        public DateTimeOffset GetServerTime()
        {
            return DateTimeOffset.Now;
        }

        public bool GetSessionFaulted(int processId, int sessionId)
        {
            lock (sync)
            {
                return FindSession(processId, sessionId) == null;
            }
        }

        public MilarexAccountLicenseEndReason HeartbeatLicenseCheck(int milarexAccountSessionId, int licenseSessionId)
        {
            // No licence session is ever valid here.
            return MilarexAccountLicenseEndReason.Invalid;
        }

        public void StartWorkbenchSession(int processId)
        {
            lock (sync)
            {
                if (!workbenchProcesses.ContainsKey(processId))
                {
                    workbenchProcesses[processId] = new WorkbenchProcess();
                }
            }
        }

        public IReadOnlyList<int> GetWorkbenchProcessIds()
        {
            lock (sync)
            {
                return new List<int>(workbenchProcesses.Keys);
            }
        }

        public IMilarexAccountWorkbenchRemoteApplicationInstance GetActiveApplication(int workbenchProcessId)
        {
            lock (sync)
            {
                WorkbenchProcess process;
                return workbenchProcesses.TryGetValue(workbenchProcessId, out process) ? process.ActiveApplication : null;
            }
        }

        public void SetActiveApplication(int workbenchProcessId, IMilarexAccountWorkbenchRemoteApplicationInstance application)
        {
            lock (sync)
            {
                WorkbenchProcess process;
                if (workbenchProcesses.TryGetValue(workbenchProcessId, out process))
                {
                    process.ActiveApplication = application;
                }
            }
        }

        public List<IMilarexAccountWorkbenchRemoteApplicationInstance> GetRunningApplications(int workbenchProcessId)
        {
            lock (sync)
            {
                WorkbenchProcess process;
                return workbenchProcesses.TryGetValue(workbenchProcessId, out process)
                    ? new List<IMilarexAccountWorkbenchRemoteApplicationInstance>(process.RunningApplications)
                    : new List<IMilarexAccountWorkbenchRemoteApplicationInstance>();
            }
        }

        public void SetRunningApplications(int workbenchProcessId, IReadOnlyList<IMilarexAccountWorkbenchRemoteApplicationInstance> applications)
        {
            lock (sync)
            {
                WorkbenchProcess process;
                if (workbenchProcesses.TryGetValue(workbenchProcessId, out process))
                {
                    process.RunningApplications = new List<IMilarexAccountWorkbenchRemoteApplicationInstance>(applications);
                }
            }
        }

        public void SendMessageToSession(int workbenchProcessId, string message, IMessageContext context)
        {
            List<IMilarexAccountServiceCallbackInterface> callbacks;
            lock (sync)
            {
                callbacks = sessions.Values.Where(s => s.ProcessId == workbenchProcessId).Select(s => s.Callback).ToList();
            }
            foreach (var callback in callbacks)
            {
                callback.NotifyEvent(ServiceCallbackEventType.SendNotificationToTarget, new NotifyMessageInformation { Message = message, Context = context });
            }
        }

        public List<BrokerGenericService> GetGenericServices(int processId, int sessionId)
        {
            return new List<BrokerGenericService>();
        }

        public List<BrokerGenericService> GetGenericServices(int processId, int sessionId, GetServicesParameters parameters)
        {
            return new List<BrokerGenericService>();
        }

        public BrokerGenericServiceToken GetGenericServiceToken(int processId, int sessionId, string serviceName, TimeSpan requestedDuration)
        {
            return null;
        }

        public BrokerGenericServiceToken GetGenericServiceToken(int processId, int sessionId, GetServiceTokenParameters parameters)
        {
            return null;
        }
    }
}
