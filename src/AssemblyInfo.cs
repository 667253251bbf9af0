using System.Reflection;

[assembly: AssemblyCompany(SolutionVersionInfo.CompanyName)]
[assembly: AssemblyProduct(SolutionVersionInfo.ProductName)]
[assembly: AssemblyVersion(AssemblyVersionInfo.Version)]
[assembly: AssemblyFileVersion(AssemblyVersionInfo.Version)]
[assembly: AssemblyInformationalVersion(AssemblyVersionInfo.VersionLabel)]
