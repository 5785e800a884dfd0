using System.Reflection;

// Project.ReadFromFile folds this version into 6 + 0 * 0.1 + 300 * 0.00001 = 6.003, the newest
// project file version (Project.AppFileVersion) the program opens.
[assembly: AssemblyVersion("6.0.0.300")]

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TubeProUI.Tests")]
