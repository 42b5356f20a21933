// Stand-in for the maker's workflow libraries: the workflow model, XAML utility, debugger output,
// activity base and attributes, and plug-in injection that the workflow module uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CYVIVEX.Injection;
using CYVIVEX.WorkflowBase;

namespace CYVIVEX.SmartModelling.Common.Models
{
    public class SMWorkflow
    {
        public string XAML { get; set; }

        public string DisplayText { get; set; }
    }
}

namespace CYVIVEX.Utility
{
    public static class WorkflowUtility
    {
        /// <summary>
        /// The maker's environment-specific rewriting of workflow XAML is not known: this stand-in
        /// hands the XAML back unchanged.
        /// </summary>
        public static string ModifyWorkflowXAML(string xaml, CYVIVEXEnvironment environment, string prefix = null)
        {
            return xaml;
        }
    }
}

namespace CYVIVEX.Compiler
{
    /// <summary>Output that running activities write for the debugger.</summary>
    public static class Debugger
    {
        public static event EventHandler<DebuggerEventArgs> OutputChanged;
    }

    public class DebuggerEventArgs : EventArgs
    {
        public string OutputMessage { get; set; }
    }
}

namespace CYVIVEX.WorkflowBase
{
    public interface IUBIKActivity
    {
    }

    public static class CYVIVEXActivities
    {
        /// <summary>The activity types of this assembly.</summary>
        public static List<Type> ActivityList()
        {
            return typeof(IUBIKActivity).Assembly.GetTypes()
                .Where(t => t.IsClass && typeof(IUBIKActivity).IsAssignableFrom(t)).ToList();
        }
    }
}

namespace CYVIVEX.WorkflowBase.Attributes
{
    public class DisplayName : Attribute
    {
        public DisplayName(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    public class Category : Attribute
    {
        public Category(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}

namespace CYVIVEX.Injection
{
    public enum TargetApplication { SmartModeler }

    public class CYVIVEXEnvironment
    {
        private readonly Assembly[] _plugins;

        public CYVIVEXEnvironment(params Assembly[] plugins)
        {
            _plugins = plugins;
        }

        public InjectionManager GetInjectionManager()
        {
            return new InjectionManager(_plugins);
        }
    }

    /// <summary>Finds the types of the plug-in assemblies.</summary>
    public class InjectionManager
    {
        private readonly Assembly[] _plugins;

        public InjectionManager(Assembly[] plugins)
        {
            _plugins = plugins;
        }

        public IEnumerable<Type> PluginTypes<T>(TargetApplication application)
        {
            return _plugins.SelectMany(a => a.GetTypes()).Where(t => typeof(T).IsAssignableFrom(t));
        }
    }
}
