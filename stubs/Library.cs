// Stand-in for each of the seven libraries that the program loads from its resources but calls
// nothing of; build.sh compiles this file once for each, under the library's name.
using System.Reflection;

[assembly: AssemblyVersion ("1.0.0.0")]
