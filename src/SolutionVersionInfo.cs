//-----------------------------------------------------------------------
//     THIS FILE IS AUTO-GENERATED --
//     CHANGES SHOULD BE MADE IN vcproj/maptekgeneral.vsprops
//-----------------------------------------------------------------------

#pragma warning disable CS1591
internal static class SolutionVersionInfo
{
    /// <summary>
    /// Generated naming constants. Regenerated from build properties.
    /// </summary>
    public const string CompanyName = "Milarex";
    public const string ProductName = "Milarex Workbench";
}
#pragma warning restore CS1591
