using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VelmeTro.Embedded.Tests")]
