using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VelmeTro.Embedded.Tests")]
[assembly: InternalsVisibleTo("STP6000Test")]
