// Stand-in for the Smart Modeler shell (CYVIVEX.SmartModelling.UI): the services, commands, menu
// group and close question that the workflow module uses. Messages are written to the console in
// place of the shell's Output and message panes.
using System;
using Caliburn.Micro;
using CYVIVEX.Injection;
using CYVIVEX.WPF.Gemini.Framework.Commands;
using CYVIVEX.WPF.Gemini.Framework.Menus;

namespace CYVIVEX.SmartModelling.UI.Services
{
    public static class SmartModelerUIService
    {
        public enum SmartMessageItemType { Workflow, Error }

        public static void PostOutputMessage(object sender, string message)
        {
            Console.WriteLine(message);
        }

        public static void PostSmartMessage(object source, string message, SmartMessageItemType type, string origin)
        {
            Console.WriteLine("{0} in {1} ({2}): {3}", type, origin, source, message);
        }
    }

    /// <summary>The shell's current objects: null until a host sets them.</summary>
    public static class SmartModelerObjectService
    {
        public static object CurrentProject { get; set; }

        public static CYVIVEXEnvironment CYVIVEXEnvironment { get; set; }
    }
}

namespace CYVIVEX.SmartModelling.UI.Commands
{
    [CommandDefinition]
    public class ConfirmCommandDefinition : CommandDefinition
    {
        public override string Name { get { return "Workflow.Confirm"; } }
        public override string Text { get { return "Confirm"; } }
        public override string ToolTip { get { return "Confirm"; } }
    }
}

namespace CYVIVEX.SmartModelling.UI.Modules.Debugable.Commands
{
    [CommandDefinition]
    public class RunCommandDefinition : CommandDefinition
    {
        public override string Name { get { return "Debug.Run"; } }
        public override string Text { get { return "Run"; } }
        public override string ToolTip { get { return "Run"; } }
    }

    [CommandDefinition]
    public class PauseCommandDefinition : CommandDefinition
    {
        public override string Name { get { return "Debug.Pause"; } }
        public override string Text { get { return "Pause"; } }
        public override string ToolTip { get { return "Pause"; } }
    }

    [CommandDefinition]
    public class StopCommandDefinition : CommandDefinition
    {
        public override string Name { get { return "Debug.Stop"; } }
        public override string Text { get { return "Stop"; } }
        public override string ToolTip { get { return "Stop"; } }
    }
}

namespace CYVIVEX.SmartModelling.UI.Modules
{
    public static class MenuDefinitions
    {
        public static MenuItemGroupDefinition SMMenuWorkflowGroup = new MenuItemGroupDefinition();
    }

    /// <summary>
    /// Stands for the shell's question whether to save a changed document before it closes: this
    /// stand-in asks nothing and completes without cancelling.
    /// </summary>
    public class DocumentCloseResult : IResult
    {
        public DocumentCloseResult(bool isDirty, string displayName)
        {
        }

        public event EventHandler<ResultCompletionEventArgs> Completed;

        public void Execute(CoroutineExecutionContext context)
        {
            Completed(this, new ResultCompletionEventArgs());
        }
    }
}
