/*
 * Defines the duplex WCF contract between client processes and the Milarex Account broker service,
 * plus the callback contract the broker uses to call back into each client over the same channel.
 * Many operations name the caller by a process id and a session id of the kind ConnectSession
 * returns, and use them for licensing, support, download and service-token calls. Many operations
 * come in pairs: one takes loose arguments and one takes a single parameters object published
 * under its own operation name. Events travel the other way through NotifyEvent on the callback
 * interface.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Milarex.AccountServices
{
    /// <summary>
    /// Duplex contract, so every client must supply an IMilarexAccountServiceCallbackInterface
    /// implementation to connect.
    /// </summary>
    [ServiceContract(Namespace = "http://www.milarex.com/workbench", CallbackContract = typeof(IMilarexAccountServiceCallbackInterface))]
    public interface IMilarexAccountService
    {
        /// <summary>
        /// Determine if the running service can be connected to.
        /// </summary>
        [OperationContract]
        bool ValidateServiceConnection();

        /// <summary>
        /// Returns a nullable session id for the calling process; a null result leaves the caller
        /// with no id to pass to the session-scoped operations. MessageParameter pins the wire name
        /// to processID, so the C# parameter can be renamed without breaking existing clients.
        /// </summary>
        [OperationContract]
        int? ConnectSession([MessageParameter(Name = "processID")] int processId, SessionConnectionParams connectionParams);

        /// <summary>
        /// Ends one session; the sessionID wire name must match what clients send.
        /// </summary>
        [OperationContract]
        void DisconnectSession([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        /// <summary>
        /// Takes only the process id, so it covers every session that process holds rather than a
        /// single one.
        /// </summary>
        [OperationContract]
        void DisconnectAllSessionsForProcess([MessageParameter(Name = "processID")] int processId);

        /// <summary>
        /// Void but still request-reply, because IsOneWay is not set, so the client waits until the
        /// service has handled the request.
        /// </summary>
        [OperationContract]
        void RequestCloseSessionOnDisconnect([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        /// <summary>
        /// Like DisconnectAllSessionsForProcess, this is keyed by process id alone and applies to
        /// all of that process's sessions.
        /// </summary>
        [OperationContract]
        void ReconnectSessionsForProcess([MessageParameter(Name = "processID")] int processId);

        /// <summary>
        /// Can the milarex account server be connected to? Requires the
        /// current user be signed in, otherwise will return false.
        /// </summary>
        [OperationContract]
        bool IsMilarexAccountServerAvailable();

        /// <summary>
        /// Licensing calls return MilarexAccountReturnValue wrappers rather than bare values. The
        /// session argument goes on the wire as sessionID here but as webSessionID in
        /// HotswapLicense, SafelyEjectDongle and GoOffline, so each operation's wire names must be
        /// kept as they are.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<BrokerLicenseSessionInfo> GetLicenseForProduct([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId,
            MilarexAccountProductInfo productInfo, LicenseCreationParams licenseCreationParams);

        /// <summary>
        /// Swaps in the license session named by licenseSessionId for the given web session.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<bool> HotswapLicense([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "webSessionID")] int webSessionId,
            [MessageParameter(Name = "licenseSessionID")] int licenseSessionId);

        /// <summary>
        /// The dongle is passed as a LicenseSource data contract, the same type that
        /// GetAvailableLicenseSources returns.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<bool> SafelyEjectDongle([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "webSessionID")] int webSessionId, LicenseSource dongle);

        /// <summary>
        /// The expiry is a DateTimeOffset, so the caller's UTC offset travels with the date.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<bool> GoOffline([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "webSessionID")] int webSessionId,
            DateTimeOffset expiryDate, LicenseSource licenseSource);

        /// <summary>
        /// The license is named by its license session id alone; no web session is needed.
        /// </summary>
        [OperationContract]
        void ReleaseLicense([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "licenseSessionID")] int licenseSessionId);

        /// <summary>
        /// The borrow details travel as one BorrowLicenseParams object instead of loose arguments.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<bool> BorrowLicense([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId,
            BorrowLicenseParams borrowLicenseParams);

        /// <summary>
        /// Here the license session id is a string, while ReleaseLicense takes an int; callers must
        /// convert to match the operation they use.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<bool> ReturnBorrowedLicense([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId,
            [MessageParameter(Name = "licenseSessionID")] string licenseSessionId);

        /// <summary>
        /// WCF rejects two operations with the same name in one contract, so this overload is
        /// published as ReturnBorrowedLicenseParameters. The same pattern recurs for GetGroups,
        /// GetAllEntitlements, GetSupportCase and the other Parameters-named operations, and those
        /// Name values are part of the wire contract.
        /// </summary>
        [OperationContract(Name = "ReturnBorrowedLicenseParameters")]
        MilarexAccountReturnValue<bool> ReturnBorrowedLicense(int processId, int sessionId, ReturnBorrowedLicenseParameters parameters);

        /// <summary>
        /// The borrowed license arrives as the raw bytes of a zip archive, so the whole file is
        /// carried in one message and is subject to the binding's message size limits.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<bool> ImportBorrowedLicense([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, byte[] licenseFileZip);

        /// <summary>
        /// Only a file name crosses the wire; the service side writes the export.
        /// </summary>
        [OperationContract]
        MilarexAccountReturnValue<bool> ExportBorrowedLicense([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, string fileName);

        /// <summary>
        /// Returns a plain bool rather than a MilarexAccountReturnValue, so a failure cannot be
        /// told apart from a false answer.
        /// </summary>
        [OperationContract]
        bool HasBorrowedApplicationId([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, string applicationId);

        [OperationContract]
        void RefreshBorrowedLicenses([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        /// <summary>
        /// The result lists BorrowedLicense records for the given session.
        /// </summary>
        [OperationContract]
        List<BorrowedLicense> GetBorrowedLicenses([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        [OperationContract]
        List<LicenseSource> GetAvailableLicenseSources([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        /// <summary>
        /// count is unsigned, so a negative request cannot be expressed; the source is named by a
        /// string id.
        /// </summary>
        [OperationContract]
        bool LicenseSourceHasSpaceAvailable([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "licenseSourceID")] string licenseSourceId, uint count);

        /// <summary>
        /// forceRefresh is a loose bool here; the GetGroupsParameters overload carries its options
        /// in one object instead.
        /// </summary>
        [OperationContract]
        List<MilarexAccountGroupInfo> GetGroups([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, bool forceRefresh);

        [OperationContract(Name = "GetGroupsParameters")]
        List<MilarexAccountGroupInfo> GetGroups(int processId, int sessionId, GetGroupsParameters parameters);

        /// <summary>
        /// Takes no process or session, so the answer is the same for every caller.
        /// </summary>
        [OperationContract]
        string GetProxyInformation();

        /// <summary>
        /// This and several later operations have no MessageParameter, so their wire names are the
        /// C# names such as processId and sessionId; renaming these parameters changes the
        /// contract.
        /// </summary>
        [OperationContract]
        void UpdateCultureCode(int processId, int sessionId, string cultureCode);

        /// <summary>
        /// The window handle crosses as a pointer-sized number, not as a live object.
        /// </summary>
        [OperationContract]
        void UpdateParentWindow(int processId, int sessionId, IntPtr parentWindow);

        /// <summary>
        /// Returns entitlement records; the overload below takes a GetAllEntitlementsParameters
        /// object instead of the bool.
        /// </summary>
        [OperationContract]
        List<MilarexAccountLicenseEntitlementInfo> GetAllEntitlements([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, bool forceRefresh);

        [OperationContract(Name = "GetAllEntitlementsParameters")]
        List<MilarexAccountLicenseEntitlementInfo> GetAllEntitlements(int processId, int sessionId, GetAllEntitlementsParameters parameters);

        /// <summary>
        /// Returns the session rules for one process and session pair.
        /// </summary>
        [OperationContract]
        MilarexAccountLicenseSessionRules GetSessionRules([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        /// <summary>
        /// Saved selections and current transient licenses are read separately and both come back
        /// as ProductLicense lists.
        /// </summary>
        [OperationContract]
        List<ProductLicense> GetSavedProductLicenseSelections([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        [OperationContract]
        List<ProductLicense> GetCurrentTransientLicenses([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        /// <summary>
        /// Replaces the saved selections with the list supplied;
        /// UpdateSavedProductLicenseSelections takes a parameters object instead.
        /// </summary>
        [OperationContract]
        void SetSavedProductLicenseSelections([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, List<ProductLicense> selections);

        [OperationContract]
        void UpdateSavedProductLicenseSelections(int processId, int sessionId, UpdateSavedProductLicenseSelectionsParameters parameters);

        /// <summary>
        /// Returns the created case as BrokerSupportInfo, the same shape GetSupportCase returns.
        /// </summary>
        [OperationContract]
        BrokerSupportInfo CreateSupportCase([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, CreateSupportCaseParameters parameters);

        /// <summary>
        /// The case id is a string and goes on the wire as caseID.
        /// </summary>
        [OperationContract]
        BrokerSupportInfo GetSupportCase([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId,
            [MessageParameter(Name = "caseID")] string caseId);

        [OperationContract(Name = "GetSupportCaseParameters")]
        BrokerSupportInfo GetSupportCase(int processId, int sessionId, GetSupportCaseParameters parameters);

        /// <summary>
        /// Both filters have C# defaults, so callers can omit them in code; with no filters every
        /// case is requested.
        /// </summary>
        [OperationContract]
        List<BrokerSupportInfo> GetSupportCases([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "supportID")] int sessionId, bool openCasesOnly = false, DateTimeOffset? casesSinceDateOnly = null);

        [OperationContract(Name = "GetSupportCasesParameters")]
        List<BrokerSupportInfo> GetSupportCases(int processId, int sessionId, GetSupportCasesParameters parameters);

        /// <summary>
        /// Returns only a bool, so the caller learns success or failure but no case details.
        /// </summary>
        [OperationContract]
        bool AttachFile(int processId, int sessionId, AttachFileParameters parameters);

        /// <summary>
        /// Adds a message that refers to a file by name on an existing case.
        /// </summary>
        [OperationContract]
        bool CreateSupportCaseFileMessage([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId,
            [MessageParameter(Name = "caseID")] string caseId, string fileName);

        /// <summary>
        /// Returns the applications that support cases can be raised against, as
        /// MilarexAccountApplicationId records.
        /// </summary>
        [OperationContract]
        List<MilarexAccountApplicationId> GetSupportApplications(int processId, int sessionId, GetSupportApplicationsParameters parameters);

        /// <summary>
        /// The folder that Milarex Account is using to cache
        /// license and telemetry information. This folder is
        /// not suitable for downloaded user content.
        /// </summary>
        [OperationContract]
        string GetMilarexAccountBrokerLicenseFolder();

        /// <summary>
        /// The wire name is GetMilarexAccountBrokerFolder, so renaming the method keeps the
        /// contract but the attribute must stay as it is.
        /// </summary>
        [OperationContract(Name = "GetMilarexAccountBrokerFolder")]
        string GetMilarexAccountBrokerLocalFolder();

        /// <summary>
        /// Has no process or session arguments, like the license and local folder operations above
        /// it.
        /// </summary>
        [OperationContract]
        string GetMilarexAccountBrokerRoamingFolder();

        /// <summary>
        /// Each BrokerDownloadChannelInfo holds a paginated DownloadsUri and a whole-list
        /// DownloadsListUri; either can be passed on to GetDownloadsFromChannel.
        /// </summary>
        [OperationContract]
        List<BrokerDownloadChannelInfo> GetDownloadChannels([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        [OperationContract(Name = "GetDownloadChannelsParameters")]
        List<BrokerDownloadChannelInfo> GetDownloadChannels(int processId, int sessionId, GetDownloadChannelsParameters parameters);

        /// <summary>
        /// Reads the downloads from the milarex account server's build
        /// release channel.
        /// </summary>
        [OperationContract]
        List<BrokerDownloadInfo> GetDownloadsFromChannel([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, string downloadsUri);

        /// <summary>
        /// Same operation taking a parameters object, published under its own Name for the reason
        /// given for ReturnBorrowedLicenseParameters.
        /// </summary>
        [OperationContract(Name = "GetDownloadsFromChannelParameters")]
        List<BrokerDownloadInfo> GetDownloadsFromChannel(int processId, int sessionId, GetDownloadsFromChannelParameters parameters);

        /// <summary>
        /// Lists downloads for the signed-in user rather than for one channel.
        /// </summary>
        [OperationContract]
        List<BrokerDownloadInfo> GetDownloadsForUser([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        [OperationContract(Name = "GetDownloadsForUserParameters")]
        List<BrokerDownloadInfo> GetDownloadsForUser(int processId, int sessionId, GetDownloadsForUserParameters parameters);

        /// <summary>
        /// The C# name downloadUri goes on the wire as uri; the result is the
        /// BrokerDownloadInfoFull subtype with hashes and script links.
        /// </summary>
        [OperationContract]
        BrokerDownloadInfoFull GetFullDownloadInfoFromDownload([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId,
            [MessageParameter(Name = "uri")] string downloadUri);

        [OperationContract(Name = "GetFullDownloadInfoFromDownloadParameters")]
        BrokerDownloadInfoFull GetFullDownloadInfoFromDownload(int processId, int sessionId, GetFullDownloadInfoFromDownloadParameters parameters);

        /// <summary>
        /// The result's DownloadsEnable flag overrides DownloadSpecialBuilds, as
        /// BrokerDownloadRules documents.
        /// </summary>
        [OperationContract]
        BrokerDownloadRules GetDownloadRules([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId);

        [OperationContract(Name = "GetDownloadRulesParameters")]
        BrokerDownloadRules GetDownloadRules(int processId, int sessionId, GetDownloadRulesParameters parameters);

        /// <summary>
        /// Takes a download uri and returns another uri as a string.
        /// </summary>
        [OperationContract]
        string GetRedirectDownloadUri([MessageParameter(Name = "processID")] int processId, [MessageParameter(Name = "sessionID")] int sessionId, string downloadUri);

        [OperationContract(Name = "GetRedirectDownloadUriParameters")]
        string GetRedirectDownloadUri(int processId, int sessionId, GetRedirectDownloadUriParameters parameters);

        /// <summary>
        /// Both link operations return absolute Uri values as data-contract members.
        /// </summary>
        [OperationContract]
        MilarexAccountLinks GetMilarexAccountLinks(int processId, int sessionId);

        [OperationContract]
        MilarexPolicyLinks GetMilarexPolicyLinks(int processId, int sessionId);

        /// <summary>
        /// Names the account user for a given session; GetLastMilarexAccountUserName takes no
        /// session at all.
        /// </summary>
        [OperationContract]
        string GetMilarexAccountUserName(int processId, int sessionId);

        [OperationContract]
        string GetLastMilarexAccountUserName();

        [OperationContract]
        bool GetIsUsingDefaultServer();

        /// <summary>
        /// Returns a DateTimeOffset, so the server's offset comes along with the time.
        /// </summary>
        [OperationContract]
        DateTimeOffset GetServerTime();

        /// <summary>
        /// Lets a client check for a faulted session before making further session-scoped calls.
        /// </summary>
        [OperationContract]
        bool GetSessionFaulted(int processId, int sessionId);

        /// <summary>
        /// Verify if one or more of the specified sessions are permitted to run.
        /// </summary>
        /// <returns>The returned value details what happened to the specified session.</returns>
        [OperationContract]
        MilarexAccountLicenseEndReason HeartbeatLicenseCheck(int milarexAccountSessionId, int licenseSessionId);

        /// <summary>
        /// Keyed by process id only, like the Workbench application operations that follow, which
        /// take workbenchProcessId instead of a session.
        /// </summary>
        [OperationContract]
        void StartWorkbenchSession(int processId);

        /// <summary>
        /// An interface return type is not a data contract, so ServiceKnownType names
        /// List&lt;int&gt; as the concrete type the serializer may send.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(List<int>))]
        IReadOnlyList<int> GetWorkbenchProcessIds();

        /// <summary>
        /// Get and Set operations exchange the active and running applications of a Workbench
        /// process, keyed by that process id.
        /// </summary>
        [OperationContract]
        IMilarexAccountWorkbenchRemoteApplicationInstance GetActiveApplication(int workbenchProcessId);

        [OperationContract]
        void SetActiveApplication(int workbenchProcessId, IMilarexAccountWorkbenchRemoteApplicationInstance application);

        [OperationContract]
        List<IMilarexAccountWorkbenchRemoteApplicationInstance> GetRunningApplications(int workbenchProcessId);

        [OperationContract]
        void SetRunningApplications(int workbenchProcessId, IReadOnlyList<IMilarexAccountWorkbenchRemoteApplicationInstance> applications);

        /// <summary>
        /// Carries the same two values, a message and an IMessageContext, that
        /// NotifyMessageInformation holds on the callback side.
        /// </summary>
        [OperationContract]
        void SendMessageToSession(int workbenchProcessId, string message, Milarex.Libraries.Notification.IMessageContext context);

        /// <summary>
        /// Each BrokerGenericService returned says whether it supports authorisation and its
        /// longest token lifetime.
        /// </summary>
        [OperationContract]
        List<BrokerGenericService> GetGenericServices(int processId, int sessionId);

        [OperationContract(Name = "GetServicesParameters")]
        List<BrokerGenericService> GetGenericServices(int processId, int sessionId, GetServicesParameters parameters);

        /// <summary>
        /// The MessageParameter fixes the wire name exactly as given, separate from the C# name
        /// requestedDuration, so renaming the C# parameter does not affect callers; the token that
        /// comes back holds its own expiry dates.
        /// </summary>
        [OperationContract]
        BrokerGenericServiceToken GetGenericServiceToken(int processId, int sessionId, string serviceName, [MessageParameter(Name = "requestedDureation")] TimeSpan requestedDuration);

        /// <summary>
        /// Parameters-object form of the token request, published under its own Name.
        /// </summary>
        [OperationContract(Name = "GetServiceTokenParameters")]
        BrokerGenericServiceToken GetGenericServiceToken(int processId, int sessionId, GetServiceTokenParameters parameters);
    }

    /// <summary>
    /// Named as the CallbackContract of IMilarexAccountService, so its operations are calls the
    /// service makes back into a connected client. NotifyEvent's payload is typed as object, so the
    /// serializer can only carry the types listed in its ServiceKnownType attributes,
    /// LicenseSessionUpdatedStruct and NotifyMessageInformation; a new event payload type needs its
    /// own attribute there.
    /// </summary>
    public interface IMilarexAccountServiceCallbackInterface
    {
        /// <summary>
        /// Determine if the callback service can be connected to.
        /// </summary>
        [OperationContract]
        bool ValidateCallbackConnection();

        /// <summary>
        /// Returns the version number for the Milarex Account Callback
        /// interface that the UI supports.
        ///
        /// This is increased when breaking changes occur. Will currently
        /// return 0.
        /// </summary>
        [OperationContract]
        int GetAPIVersion();

        /// <summary>
        /// Triggered by the license server when a license session changes.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(LicenseSessionUpdatedStruct))]
        [ServiceKnownType(typeof(NotifyMessageInformation))]
        void NotifyEvent(ServiceCallbackEventType type, object eventArgs);
    }
}
