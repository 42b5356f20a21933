using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows;
using System.ComponentModel.Composition;

[assembly: AssemblyTitle("CYVIVEX.SmartModelling.UI.Workflow")]
[assembly: AssemblyDescription("CYVIVEX Circuit designer user interface workflow")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("CYVIVEX Engineering")]
[assembly: AssemblyProduct("Smart Modeler")]
[assembly: AssemblyCopyright("Copyright @ CYVIVEX Engineering 2012-2016")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("3.0.0.0")]
