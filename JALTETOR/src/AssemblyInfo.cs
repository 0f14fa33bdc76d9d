using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle(" ")]
[assembly: AssemblyDescription("Main User Interface of the Touch Panel Controller of the Alrinor Stereo Microscopes M50, M80, M125 and the Stereo Investigator")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Optics GmbH")]
[assembly: AssemblyProduct("JALTETOR")]
[assembly: AssemblyCopyright("Copyright Example Optics GmbH 2010")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyDefaultAlias("JALTETOR.exe")]

[assembly: AssemblyVersion("1.1.7695.26808")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyFileVersion("2.3.0.0")]

[assembly : CLSCompliant(false)]
[assembly: NeutralResourcesLanguage("en-US")]

[assembly: System.Security.AllowPartiallyTrustedCallers]
[assembly: System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.RequestMinimum, Execution = true)]
