//-----------------------------------------------------------------------
//     THIS FILE IS AUTO-GENERATED --
//     CHANGES SHOULD BE MADE IN ITS sourcecode/scripts/assemblyinfodev.tt
//-----------------------------------------------------------------------

internal static class AssemblyVersionInfo
{
    /// <summary>
    /// Generated build constants. Edit the template, not this file, or the values are overwritten.
    /// </summary>
    public const string Version = "5.1.0.1772";
    public const string VersionLabel = "2021.1";
    public const string CurrentYear = "2021";
    public const string ReleaseDate = "2021-04-12";
}
