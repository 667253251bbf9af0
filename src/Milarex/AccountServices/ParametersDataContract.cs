using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Milarex.AccountServices
{
    /// <summary>
    /// Parameters for the ReturnBorrowedLicenseParameters operation.
    /// </summary>
    [DataContract]
    public class ReturnBorrowedLicenseParameters
    {
        /// <summary>
        /// The licence session id of the borrowed licence to return.
        /// </summary>
        [DataMember]
        public string LicenseSessionID { get; set; }
    }

    /// <summary>
    /// Parameters for the GetGroupsParameters operation.
    /// </summary>
    [DataContract]
    public class GetGroupsParameters
    {
        /// <summary>
        /// Bypasses any cached group data.
        /// </summary>
        [DataMember]
        public bool ForceRefresh { get; set; }
    }

    /// <summary>
    /// Parameters for the GetAllEntitlementsParameters operation.
    /// </summary>
    [DataContract]
    public class GetAllEntitlementsParameters
    {
        /// <summary>
        /// Bypasses any cached entitlement data.
        /// </summary>
        [DataMember]
        public bool ForceRefresh { get; set; }
    }

    /// <summary>
    /// Parameters for UpdateSavedProductLicenseSelections.
    /// </summary>
    [DataContract]
    public class UpdateSavedProductLicenseSelectionsParameters
    {
        /// <summary>
        /// The selections to save, as SetSavedProductLicenseSelections takes them.
        /// </summary>
        [DataMember]
        public List<ProductLicense> Selections { get; set; }
    }

    /// <summary>
    /// Parameters for CreateSupportCase.
    /// </summary>
    [DataContract]
    public class CreateSupportCaseParameters
    {
        /// <summary>
        /// The subject of the case.
        /// </summary>
        [DataMember]
        public string SupportSubject { get; set; }

        /// <summary>
        /// The description and details of the case.
        /// </summary>
        [DataMember]
        public string SupportDescription { get; set; }

        /// <summary>
        /// The support category of the case.
        /// </summary>
        [DataMember]
        public string SupportCategory { get; set; }

        /// <summary>
        /// The application raising the case.
        /// </summary>
        [DataMember]
        public string WorkbenchAppName { get; set; }
    }

    /// <summary>
    /// Parameters for the GetSupportCaseParameters operation.
    /// </summary>
    [DataContract]
    public class GetSupportCaseParameters
    {
        /// <summary>
        /// The ID of the case to fetch.
        /// </summary>
        [DataMember]
        public string CaseID { get; set; }
    }

    /// <summary>
    /// Parameters for the GetSupportCasesParameters operation.
    /// </summary>
    [DataContract]
    public class GetSupportCasesParameters
    {
        /// <summary>
        /// Only list cases that are still open.
        /// </summary>
        [DataMember]
        public bool OpenCasesOnly { get; set; }

        /// <summary>
        /// Only list cases created since this date, or null for any date.
        /// </summary>
        [DataMember]
        public DateTimeOffset? CasesSinceDateOnly { get; set; }
    }

    /// <summary>
    /// Parameters for AttachFile.
    /// </summary>
    [DataContract]
    public class AttachFileParameters
    {
        /// <summary>
        /// The ID of the case to attach the file to.
        /// </summary>
        [DataMember]
        public string CaseID { get; set; }

        /// <summary>
        /// Name of the file to attach.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }
    }

    /// <summary>
    /// Parameters for GetSupportApplications.
    /// </summary>
    [DataContract]
    public class GetSupportApplicationsParameters
    {
    }

    /// <summary>
    /// Parameters for the GetDownloadChannelsParameters operation.
    /// </summary>
    [DataContract]
    public class GetDownloadChannelsParameters
    {
    }

    /// <summary>
    /// Parameters for the GetDownloadsFromChannelParameters operation.
    /// </summary>
    [DataContract]
    public class GetDownloadsFromChannelParameters
    {
        /// <summary>
        /// The channel's BrokerDownloadChannelInfo.DownloadsUri.
        /// </summary>
        [DataMember]
        public string DownloadsUri { get; set; }
    }

    /// <summary>
    /// Parameters for the GetDownloadsForUserParameters operation.
    /// </summary>
    [DataContract]
    public class GetDownloadsForUserParameters
    {
    }

    /// <summary>
    /// Parameters for the GetFullDownloadInfoFromDownloadParameters operation.
    /// </summary>
    [DataContract]
    public class GetFullDownloadInfoFromDownloadParameters
    {
        /// <summary>
        /// The download's BrokerDownloadInfo.Uri.
        /// </summary>
        [DataMember]
        public string DownloadUri { get; set; }
    }

    /// <summary>
    /// Parameters for the GetDownloadRulesParameters operation.
    /// </summary>
    [DataContract]
    public class GetDownloadRulesParameters
    {
    }

    /// <summary>
    /// Parameters for the GetRedirectDownloadUriParameters operation.
    /// </summary>
    [DataContract]
    public class GetRedirectDownloadUriParameters
    {
        /// <summary>
        /// The uri to resolve.
        /// </summary>
        [DataMember]
        public string DownloadUri { get; set; }
    }

    /// <summary>
    /// Parameters for the GetServicesParameters operation.
    /// </summary>
    [DataContract]
    public class GetServicesParameters
    {
    }

    /// <summary>
    /// Parameters for the GetServiceTokenParameters operation.
    /// </summary>
    [DataContract]
    public class GetServiceTokenParameters
    {
        /// <summary>
        /// The name of the service to get a token for.
        /// </summary>
        [DataMember]
        public string ServiceName { get; set; }

        /// <summary>
        /// How long the token is asked to last.
        /// </summary>
        [DataMember]
        public TimeSpan RequestedDuration { get; set; }
    }
}
