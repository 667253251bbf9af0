using System;
using System.Runtime.Serialization;

namespace Milarex.AccountServices
{
    /// <summary>
    /// The result of a broker operation that can fail. ErrorMessage is null on success.
    /// </summary>
    /// <typeparam name="T">The type of the value returned.</typeparam>
    [DataContract]
    public class MilarexAccountReturnValue<T>
    {
        /// <summary>
        /// The value returned.
        /// </summary>
        [DataMember]
        public T Value { get; set; }

        /// <summary>
        /// Why the operation failed, or null on success.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Parameters for ConnectSession.
    /// </summary>
    [DataContract]
    public class SessionConnectionParams
    {
        /// <summary>
        /// The session's culture code, until UpdateCultureCode changes it.
        /// </summary>
        [DataMember]
        public string CultureCode { get; set; }
    }

    /// <summary>
    /// The product a licence is asked for in GetLicenseForProduct.
    /// </summary>
    [DataContract]
    public class MilarexAccountProductInfo
    {
        /// <summary>
        /// The application id of the product.
        /// </summary>
        [DataMember]
        public string ApplicationId { get; set; }

        /// <summary>
        /// Display name of the product.
        /// </summary>
        [DataMember]
        public string ProductName { get; set; }
    }

    /// <summary>
    /// One licensed product of a licence session, held in BrokerLicenseSessionInfo.ProductLicenses.
    /// </summary>
    [DataContract]
    public class MilarexAccountProductLicenseInfo
    {
        /// <summary>
        /// The application id of the licensed product.
        /// </summary>
        [DataMember]
        public string ApplicationId { get; set; }

        /// <summary>
        /// Display name of the licensed product.
        /// </summary>
        [DataMember]
        public string ProductName { get; set; }
    }

    /// <summary>
    /// Options for GetLicenseForProduct.
    /// </summary>
    [DataContract]
    public class LicenseCreationParams
    {
        /// <summary>
        /// The licence source to take the licence from, or null to let the broker choose.
        /// </summary>
        [DataMember]
        public string LicenseSourceID { get; set; }
    }

    /// <summary>
    /// A source of licences, such as a licence server or a dongle.
    /// </summary>
    [DataContract]
    public class LicenseSource
    {
        /// <summary>
        /// Identifies the source, as LicenseSourceHasSpaceAvailable takes it.
        /// </summary>
        [DataMember]
        public string LicenseSourceID { get; set; }

        /// <summary>
        /// Display name of the source.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// The rules of a licence session, as returned by GetSessionRules.
    /// </summary>
    [DataContract]
    public class MilarexAccountLicenseSessionRules
    {
        /// <summary>
        /// How long the user may be inactive before the session ends, or null for no limit.
        /// </summary>
        [DataMember]
        public TimeSpan? UserInactivityTimeout { get; set; }
    }

    /// <summary>
    /// Parameters for BorrowLicense.
    /// </summary>
    [DataContract]
    public class BorrowLicenseParams
    {
        /// <summary>
        /// The application id to borrow a licence for.
        /// </summary>
        [DataMember]
        public string ApplicationId { get; set; }

        /// <summary>
        /// When the borrowed licence expires.
        /// </summary>
        [DataMember]
        public DateTimeOffset ExpiryDate { get; set; }
    }

    /// <summary>
    /// A licence borrowed for offline use, as listed by GetBorrowedLicenses.
    /// </summary>
    [DataContract]
    public class BorrowedLicense
    {
        /// <summary>
        /// The licence session id, as ReturnBorrowedLicense takes it.
        /// </summary>
        [DataMember]
        public string LicenseSessionID { get; set; }

        /// <summary>
        /// The application id the licence covers.
        /// </summary>
        [DataMember]
        public string ApplicationId { get; set; }

        /// <summary>
        /// When the borrowed licence expires.
        /// </summary>
        [DataMember]
        public DateTimeOffset ExpiryDate { get; set; }
    }

    /// <summary>
    /// A licence choice for an application, as kept in saved and transient selections.
    /// </summary>
    [DataContract]
    public class ProductLicense
    {
        /// <summary>
        /// The application id the choice is for.
        /// </summary>
        [DataMember]
        public string ApplicationId { get; set; }

        /// <summary>
        /// The licence source chosen for it.
        /// </summary>
        [DataMember]
        public string LicenseSourceID { get; set; }
    }

    /// <summary>
    /// A group of the signed-in user, as listed by GetGroups.
    /// </summary>
    [DataContract]
    public class MilarexAccountGroupInfo
    {
        /// <summary>
        /// Identifies the group.
        /// </summary>
        [DataMember]
        public string GroupID { get; set; }

        /// <summary>
        /// Display name of the group.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// An entitlement of the signed-in user, as listed by GetAllEntitlements.
    /// </summary>
    [DataContract]
    public class MilarexAccountLicenseEntitlementInfo
    {
        /// <summary>
        /// The application id the entitlement covers.
        /// </summary>
        [DataMember]
        public string ApplicationId { get; set; }

        /// <summary>
        /// When the entitlement expires, or null if it does not.
        /// </summary>
        [DataMember]
        public DateTimeOffset? ExpirationDate { get; set; }
    }

    /// <summary>
    /// One message of a support case, held in BrokerSupportInfo.Messages.
    /// </summary>
    [DataContract]
    public class MilarexSupportCaseMessage
    {
        /// <summary>
        /// Message text.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// When the message was created.
        /// </summary>
        [DataMember]
        public DateTimeOffset? CreatedTime { get; set; }
    }

    /// <summary>
    /// One attachment of a support case, held in BrokerSupportInfo.Attachments.
    /// </summary>
    [DataContract]
    public class MilarexSupportCaseAttachment
    {
        /// <summary>
        /// Name of the attached file.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }
    }
}
