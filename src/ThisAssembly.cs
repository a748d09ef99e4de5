/*
 * Holds build-time constants for the assembly's name, versions, build configuration and source
 * commit, readable from code inside the assembly.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
static class ThisAssembly {
    /// <summary>
    /// Combines the first three parts of the file version with a prefix of GitCommitId after the
    /// plus sign.
    /// </summary>
    internal const string AssemblyInformationalVersion = "1.0.8+69e0debc49";
    internal const string AssemblyVersion = "1.0.0.0";
    internal const string AssemblyFileVersion = "1.0.8.27104";
    internal const string AssemblyTitle = "Resto.Front.Api.AutoPackingOrder";
    internal const string AssemblyConfiguration = "Release";
    internal const string RootNamespace = "Resto.Front.Api.AutoPackingOrder";
    internal const bool IsPublicRelease = true;
    internal const bool IsPrerelease = false;
    internal const string AssemblyName = "Resto.Front.Api.AutoPackingOrder";
    internal const string GitCommitId = "69e0debc49ee0bf2b126d8bccb3b819d627a1b2c";
    /// <summary>
    /// Stored as a UTC tick count in a static readonly field, since a DateTime cannot be a const.
    /// </summary>
    internal static readonly DateTime GitCommitDate = new DateTime(638470592160000000L, DateTimeKind.Utc);
}
