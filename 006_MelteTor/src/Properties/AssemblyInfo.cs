using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("MelteTor")]
[assembly: InternalsVisibleTo("Tests")]
