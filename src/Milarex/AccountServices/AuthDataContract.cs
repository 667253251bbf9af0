using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Milarex.Libraries.Notification;

namespace Milarex.AccountServices
{
    /// <summary>
    /// Download permission flags returned by GetDownloadRules. DownloadsEnable gates everything
    /// else, so check it before reading any other flag.
    /// </summary>
    [DataContract]
    public class BrokerDownloadRules
    {
        /// <summary>
        /// Whether the rules permit downloads from the MilaRex
        /// Account server. When false, other fields may still be
        /// true, but the user will not be permitted to download
        /// any Milarex products.
        /// </summary>
        [DataMember]
        public bool DownloadsEnable { get; set; }

        /// <summary>
        /// Whether the current account may download special builds
        /// from Milarex.
        /// </summary>
        [DataMember]
        public bool DownloadSpecialBuilds { get; set; }
    }

    /// <summary>
    /// Extends the summary record with the file, install script and compatibility checker locations
    /// plus their sizes and hashes. It is returned only by GetFullDownloadInfoFromDownload, not by
    /// the list operations.
    /// </summary>
    [DataContract]
    [KnownType(typeof(MilarexDownloadDescription))]
    public class BrokerDownloadInfoFull : BrokerDownloadInfo
    {
        /// <summary>
        /// The uniform resource identifier to download the full file from.
        /// </summary>
        [DataMember]
        public string DownloadAccessUri { get; set; }

        /// <summary>
        /// Carried as an opaque string. Nothing in these contracts parses it.
        /// </summary>
        [DataMember]
        public string JoseManifest { get; set; }

        /// <summary>
        /// The file size that the download would have in bytes.
        /// </summary>
        [DataMember]
        public int DownloadSizeInBytes { get; set; }

        /// <summary>
        /// The MD5 checksum hash of the file being downloaded.
        /// </summary>
        [DataMember]
        public string DownloadFileMd5 { get; set; }

        /// <summary>
        /// The SHA512 hash of the file being downloaded.
        /// </summary>
        [DataMember]
        public string DownloadFileSha512 { get; set; }

        /// <summary>
        /// The uniform resource identifier to download a script to install
        /// Product.
        /// </summary>
        [DataMember]
        public string InstallScriptAccessUri { get; set; }

        /// <summary>
        /// The file size that the install script would have in bytes.
        /// </summary>
        [DataMember]
        public int? InstallScriptSizeInBytes { get; set; }

        /// <summary>
        /// The MD5 checksum hash of the install script being downloaded.
        /// </summary>
        [DataMember]
        public string InstallScriptMd5 { get; set; }

        /// <summary>
        /// The SHA512 checksum hash of the install script being downloaded.
        /// </summary>
        [DataMember]
        public string InstallScriptSha512 { get; set; }

        /// <summary>
        /// The uniform resource identifier to download a compatibility
        /// checker script. The script will return a list of Milarex
        /// applications that are currently running, that would make
        /// installation of this build unsafe.
        /// </summary>
        [DataMember]
        public string CompatibilityCheckerAccessUri { get; set; }

        /// <summary>
        /// The file size that the compatibility checker script would
        /// have in bytes.
        /// </summary>
        [DataMember]
        public int? CompatibilityCheckerSizeInBytes { get; set; }

        /// <summary>
        /// The SHA512 checksum hash of the compatibility checking script being
        /// downloaded.
        /// </summary>
        [DataMember]
        public string CompatibilityCheckerSha512 { get; set; }

        /// <summary>
        /// Release notes and information.
        /// </summary>
        [DataMember]
        public List<IMilarexDownloadDescription> Description { get; set; }
    }

    /// <summary>
    /// Summary of one downloadable build as returned by channel and per-user listings. Fields are
    /// plain strings, so version and build values are not validated or ordered by the contract
    /// itself.
    /// </summary>
    [DataContract]
    [KnownType(typeof(MilarexDownloadDependency))]
    public class BrokerDownloadInfo
    {
        /// <summary>
        /// Unique identifier for this download.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// The global identifier given to the associated build.
        /// 
        /// Used to determine if a Workbench build was made available
        /// on a third-party site.
        /// </summary>
        [DataMember]
        public string GlobalId { get; set; }

        /// <summary>
        ///  The application ids that this download satisfies.
        ///
        ///  A build may satisfy one or more application ids. If this
        ///  download is for the upgrade of two applications, then this
        ///  collection will contain one repeated linked application id.
        /// </summary>
        [DataMember]
        public List<string> ApplicationIds { get; set; }

        /// <summary>
        /// A link to an icon that represents this Product.
        /// </summary>
        [DataMember]
        public string IconUri { get; set; }

        /// <summary>
        /// When the ReleaseLevel is a snapshot, this identifies the build
        /// that the snapshot is based on. A published build will not have
        /// this field set.
        /// </summary>
        [DataMember]
        public string ForBuildId { get; set; }

        /// <summary>
        /// The descriptive build Name - eg "Workbench 4.0 Third Update".
        /// 
        /// Excludes the remaining Version - eg "4.0.0.123"
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The formal product family, eg 'Workbench' or 'Transport'.
        /// </summary>
        [DataMember]
        public string ProductFamily { get; set; }

        /// <summary>
        /// The development stream, eg 4.0 or 5.0.
        /// </summary>
        [DataMember]
        public string DevelopmentStream { get; set; }

        /// <summary>
        /// The formal product version number, eg "5.0.0.33".
        /// </summary>
        [DataMember]
        public string VersionNumber { get; set; }

        /// <summary>
        /// The descriptive version name, eg "2021.1".
        /// </summary>
        [DataMember]
        public string VersionName { get; set; }

        /// <summary>
        /// The numeric build id.
        /// </summary>
        [DataMember]
        public string BuildId { get; set; }

        /// <summary>
        /// The descriptive build name. Does not include product name.
        /// </summary>
        [DataMember]
        public string BuildName { get; set; }

        /// <summary>
        /// The build's "maturity", whether it is a Development build,
        /// Beta build, etc.
        /// </summary>
        [DataMember]
        public string ReleaseLevel { get; set; }

        /// <summary>
        /// Whether this download is an addon to a pre-existing
        /// product.
        /// </summary>
        [DataMember]
        public bool IsAddOn { get; set; }

        /// <summary>
        /// Whether this download can only be installed once on a single
        /// machine.
        /// </summary>
        [DataMember]
        public bool IsSingleInstallOnly { get; set; }

        /// <summary>
        /// Whether this download is toxic - should never be installed.
        /// </summary>
        [DataMember]
        public bool IsToxic { get; set; }

        /// <summary>
        /// Whether this download can be installed using installation
        /// scripts.
        /// </summary>
        [DataMember]
        public bool CanAutoInstall { get; set; }

        /// <summary>
        /// The uniform resource identifier that the download link
        /// provides. Use this to determine if the URI is already
        /// cached on the API side or if the file has already been 
        /// downloaded.
        /// </summary>
        [DataMember]
        public string Uri { get; set; }

        /// <summary>
        /// A dictionary of supported operating systems and the known
        /// dependencies of this download for that operating system.
        /// </summary>
        [DataMember]
        public Dictionary<string, List<IMilarexDownloadDependency>> Dependencies { get; set; }

        /// <summary>
        /// The last known date e.g. 2999-06-25T21:50:04.847Z that the build will be supported until. After this date no updates or support will be offered for this build.
        /// </summary>
        [DataMember]
        public DateTime Maintenance { get; set; }

        /// <summary>
        /// True if the MilaRex Account Server discovered that this download
        /// should not be presented to the user as a downloadable option.
        /// </summary>
        [DataMember]
        public bool IsUserSpecificDownload { get; set; }

        /// <summary>
        /// The time that this was last updated on the remote server, in UTC time.
        /// </summary>
        [DataMember]
        public DateTime LastModifiedTime { get; set; }

        /// <summary>
        /// The time that this record was created on the remote server, in UTC time.
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }
    }

    /// <summary>
    /// Contains information about a release download channel the
    /// Account server is downloading Product and Program install
    /// information from.
    /// </summary>
    [DataContract]
    public class BrokerDownloadChannelInfo
    {
        /// <summary>
        /// The download channel uri, especially for pagination
        /// and filtering. A fully qualified uri.
        /// </summary>
        [DataMember]
        public string DownloadsUri { get; set; }

        /// <summary>
        /// The download channel uri, specifically for retrieving
        /// the entire "list". This Uri may be impractical for large
        /// populations.
        /// 
        /// A fully qualified uri.
        /// </summary>
        [DataMember]
        public string DownloadsListUri { get; set; }
    }

    /// <summary>
    /// A named address belonging to a BrokerGenericService. It is listed in Endpoints.
    /// </summary>
    [DataContract]
    public class BrokerGenericEndpoint
    {
        /// <summary>
        /// Name of the endpoint.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The uri.
        /// </summary>
        [DataMember]
        public string Url { get; set; }
    }

    /// <summary>
    /// Describes a service that tokens can be requested for through GetGenericServiceToken.
    /// AuthorisationMaximumDuration bounds the lifetime a token request can expect.
    /// </summary>
    [DataContract]
    public class BrokerGenericService
    {
        /// <summary>
        /// The name of the service.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Description of the service.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Whether the service supports authorisation tokens.
        /// </summary>
        [DataMember]
        public bool AuthorisationSupported { get; set; }

        /// <summary>
        /// The longest time any retrieved token will persist without renewal.
        /// </summary>
        [DataMember]
        public TimeSpan AuthorisationMaximumDuration { get; set; }

        /// <summary>
        /// Audiences addressable by this service.
        /// </summary>
        [DataMember]
        public List<BrokerGenericEndpoint> Endpoints { get; set; }

        /// <summary>
        /// The constructor gives Endpoints an empty list so callers can add to it without a null
        /// check. A deserialized instance may still carry whatever the sender sent, including null.
        /// </summary>
        public BrokerGenericService()
        {
            // DataContractSerializer does not run constructors, so this initialisation applies
            // only to locally created objects.
            Endpoints = new List<BrokerGenericEndpoint>();
        }
    }

    /// <summary>
    /// Structure for managing an authorisation token that can be supplied in calls to the MilaRex Account Server to perform operations that require authorised access.
    /// </summary>
    [DataContract]
    public class BrokerGenericServiceToken
    {
        /// <summary>
        /// Whether this token can have its expiration date renewed by the user.
        /// </summary>
        [DataMember]
        public bool CanRenew { get; set; }

        /// <summary>
        /// The token creation date.
        /// </summary>
        [DataMember]
        public DateTimeOffset CreationDate { get; set; }

        /// <summary>
        /// The token expiration date.
        /// </summary>
        [DataMember]
        public DateTimeOffset ExpirationDate { get; set; }

        /// <summary>
        /// Whether this token will request a long-lived refresh token to make access to the service remain uninterrupted when the expiry is reached.
        /// </summary>
        [DataMember]
        public bool StaySignedIn { get; set; }

        /// <summary>
        /// The bearer access token.
        /// </summary>
        [DataMember]
        public string Token { get; set; }

        /// <summary>
        /// The scopes with which this token is authorized to access.
        /// </summary>
        [DataMember]
        public string Scope { get; set; }

        /// <summary>
        /// The email address of the user these tokens provide authority for.
        /// </summary>
        [DataMember]
        public string UserEmail { get; set; }
    }

    /// <summary>
    /// Provides information about a MilaRex Account support case.
    /// </summary>
    [DataContract]
    public class BrokerSupportInfo
    {
        /// <summary>
        /// The ID of this support case.
        /// </summary>
        [DataMember]
        public string SupportCaseID { get; set; }

        /// <summary>
        /// The subject of this support case.
        /// </summary>
        [DataMember]
        public string SupportSubject { get; set; }

        /// <summary>
        /// The ID of the user who created this support case.
        /// </summary>
        [DataMember]
        public string SupportUserID { get; set; }

        /// <summary>
        /// The status of this support case.
        /// </summary>
        [DataMember]
        public string SupportStatus { get; set; }

        /// <summary>
        /// The SalesForce case number of this support case, if one
        /// is associated.
        /// </summary>
        [DataMember]
        public string SupportSalesForceCaseNumber { get; set; }

        /// <summary>
        /// The date and time at which the case was initially created.
        /// </summary>
        [DataMember]
        public DateTimeOffset? CreatedTime { get; set; }

        /// <summary>
        /// The application running this case.
        /// </summary>
        [DataMember]
        public string WorkbenchAppName { get; set; }

        /// <summary>
        /// The support category of this support case.
        /// </summary>
        [DataMember]
        public string SupportCategory { get; set; }

        /// <summary>
        /// The description and details of the support case.
        /// </summary>
        [DataMember]
        public string SupportDescription { get; set; }

        /// <summary>
        /// All of the messages associated with this support case.
        /// </summary>
        [DataMember]
        public List<MilarexSupportCaseMessage> Messages { get; set; }

        /// <summary>
        /// All of the attachments associated with this support case.
        /// </summary>
        [DataMember]
        public List<MilarexSupportCaseAttachment> Attachments { get; set; }
    }

    /// <summary>
    /// The BrokerLicenseSessionInfo class provides a summary of the licenses in a license session.
    /// </summary>
    [DataContract]
    public class BrokerLicenseSessionInfo
    {
        /// <summary>
        /// The license session ID, unique for the current session.
        /// </summary>
        [DataMember]
        public int LicenseSessionID { get; set; }

        /// <summary>
        /// The license type, e.g. "floating" or "local".
        /// </summary>
        [DataMember]
        public string LicenseType { get; set; }

        /// <summary>
        /// The license host type.
        /// </summary>
        [DataMember]
        public string LicenseHostType { get; set; }

        /// <summary>
        /// The license host name, used to determine the computer the license is hosted on.
        /// </summary>
        [DataMember]
        public string LicenseHostName { get; set; }

        /// <summary>
        /// A string that can be used to recreate this license, generated by the broker server.
        /// </summary>
        [DataMember]
        public string LicenseString { get; set; }

        /// <summary>
        /// The expiration time of this license.
        /// </summary>
        [DataMember]
        public DateTimeOffset? ExpirationDate { get; set; }

        /// <summary>
        /// The inactivity timeout of this license.
        /// </summary>
        [DataMember]
        public TimeSpan? UserInactivityTimeout { get; set; }

        /// <summary>
        /// The collection of products that are licenses.
        /// </summary>
        [DataMember]
        public List<MilarexAccountProductLicenseInfo> ProductLicenses { get; set; }
    }

    /// <summary>
    /// Payload pairing a licence session id with its replacement licence details. NewLicenseInfo
    /// also holds a LicenseSessionID, which nothing here requires to match.
    /// </summary>
    [DataContract]
    public class LicenseSessionUpdatedStruct
    {
        /// <summary>
        /// Identifies the licence session that changed.
        /// </summary>
        [DataMember]
        public int LicenseSessionID { get; set; }

        /// <summary>
        /// The updated licence summary for that session.
        /// </summary>
        [DataMember]
        public BrokerLicenseSessionInfo NewLicenseInfo { get; set; }
    }

    /// <summary>
    /// Information about the user's account links.
    /// </summary>
    [DataContract]
    public class MilarexAccountLinks
    {
        /// <summary>
        /// Fully qualified absolute uri to the account login page, with branding
        /// for this Milarex account.
        /// </summary>
        [DataMember]
        public Uri Login { get; set; }

        /// <summary>
        /// Fully qualified absolute uri to the account registration page, with
        /// branding for this Milarex account.
        /// </summary>
        [DataMember]
        public Uri Register { get; set; }
    }

    /// <summary>
    /// Application id entry returned by GetSupportApplications.
    /// </summary>
    [DataContract]
    public class MilarexAccountApplicationId : IMilarexAccountApplicationId
    {
        /// <summary>
        /// Key used to match downloads and borrowed licences, as in
        /// BrokerDownloadInfo.ApplicationIds and HasBorrowedApplicationId.
        /// </summary>
        [DataMember]
        public string ApplicationId { get; set; }

        /// <summary>
        /// Display name for the application.
        /// </summary>
        [DataMember]
        public string ProductName { get; set; }

        /// <summary>
        /// Grouping label.
        /// </summary>
        [DataMember]
        public string Category { get; set; }
    }

    /// <summary>
    /// One dependency of a download for a given operating system, held in
    /// BrokerDownloadInfo.Dependencies. Matches and Will are free strings, and the constants below
    /// are the values this contract defines for comparison.
    /// </summary>
    [DataContract]
    public class MilarexDownloadDependency : IMilarexDownloadDependency
    {
        /// <summary>
        /// Fixed group identifier string. Compare it verbatim and do not alter it, since serialized
        /// data may rely on the exact value.
        /// </summary>
        public const string DefaultGroupString
            = "5fb1f955b45e38e31789286a1790398d";

        /// <summary>
        /// Candidate match rule values. The comparison is by exact string, including case and
        /// spacing.
        /// </summary>
        public const string ExactlyWorks = "Exactly Works";
        public const string ExactlyBreaks = "Exactly Breaks";
        public const string AtLeast = "At Least";
        public const string AtMost = "At Most";

        /// <summary>
        /// Dependency name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Descriptive build name of the dependency.
        /// </summary>
        [DataMember]
        public string BuildName { get; set; }

        /// <summary>
        /// How Version is compared, expected to be one of the rule constants above.
        /// </summary>
        [DataMember]
        public string Matches { get; set; }

        /// <summary>
        /// Version the rule is applied to.
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// Build id of the dependency.
        /// </summary>
        [DataMember]
        public string BuildId { get; set; }

        /// <summary>
        /// Outcome of the dependency when the rule matches. It is kept as a string.
        /// </summary>
        [DataMember]
        public string Will { get; set; }
    }

    /// <summary>
    /// One release-note entry. A download carries a list of these, so there can be several per
    /// language or Type.
    /// </summary>
    [DataContract]
    public class MilarexDownloadDescription : IMilarexDownloadDescription
    {
        /// <summary>
        /// Note text.
        /// </summary>
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// Culture code used to select the entry matching the user's language.
        /// </summary>
        [DataMember]
        public string LanguageAndCultureCode { get; set; }

        /// <summary>
        /// Kind of content, free string.
        /// </summary>
        [DataMember]
        public string Type { get; set; }
    }

    /// <summary>
    /// Information about the user's policy links.
    /// </summary>
    [DataContract]
    public class MilarexPolicyLinks
    {
        /// <summary>
        /// Fully qualified absolute uri to the privacy policy page.
        /// </summary>
        [DataMember]
        public Uri Privacy { get; set; }

        /// <summary>
        /// Fully qualified absolute uri to the telemetry policy page.
        /// </summary>
        [DataMember]
        public Uri Telemetry { get; set; }
    }

    /// <summary>
    /// Message and its context forwarded by SendMessageToSession.
    /// </summary>
    [DataContract]
    public class NotifyMessageInformation
    {
        /// <summary>
        /// Message text.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Interface-typed member, so the concrete context type must be a known type to the
        /// serializer or the call fails at serialization time.
        /// </summary>
        [DataMember]
        public IMessageContext Context { get; set; }
    }
}
