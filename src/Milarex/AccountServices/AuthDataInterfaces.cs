namespace Milarex.AccountServices
{
    /// <summary>
    /// Application id entry, as returned by GetSupportApplications.
    /// </summary>
    public interface IMilarexAccountApplicationId
    {
        /// <summary>
        /// Key used to match downloads and borrowed licences.
        /// </summary>
        string ApplicationId { get; }

        /// <summary>
        /// Display name for the application.
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Grouping label.
        /// </summary>
        string Category { get; }
    }

    /// <summary>
    /// One dependency of a download for a given operating system, held in
    /// BrokerDownloadInfo.Dependencies.
    /// </summary>
    public interface IMilarexDownloadDependency
    {
        /// <summary>
        /// Dependency name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Descriptive build name of the dependency.
        /// </summary>
        string BuildName { get; }

        /// <summary>
        /// How Version is compared.
        /// </summary>
        string Matches { get; }

        /// <summary>
        /// Version the rule is applied to.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Build id of the dependency.
        /// </summary>
        string BuildId { get; }

        /// <summary>
        /// Outcome of the dependency when the rule matches.
        /// </summary>
        string Will { get; }
    }

    /// <summary>
    /// One release-note entry of a download, held in BrokerDownloadInfoFull.Description.
    /// </summary>
    public interface IMilarexDownloadDescription
    {
        /// <summary>
        /// Note text.
        /// </summary>
        string Content { get; }

        /// <summary>
        /// Culture code used to select the entry matching the user's language.
        /// </summary>
        string LanguageAndCultureCode { get; }

        /// <summary>
        /// Kind of content, free string.
        /// </summary>
        string Type { get; }
    }

    /// <summary>
    /// An application running in a Workbench process. The concrete class is the caller's own and
    /// must be a known type wherever an instance crosses the wire.
    /// </summary>
    public interface IMilarexAccountWorkbenchRemoteApplicationInstance
    {
    }
}
