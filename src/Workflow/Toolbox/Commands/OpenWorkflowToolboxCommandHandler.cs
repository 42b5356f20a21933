/*
 * Defines the command that opens the workflow activities toolbox pane, together with its handler.
 * The definition supplies the command's name, menu text, tooltip and icon. The handler is created
 * by MEF with the shell injected. It recomputes whether the command is enabled each time Update is
 * called, and on Run it asks the shell to show the toolbox tool.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Commands;
using CYVIVEX.WPF.Gemini.Framework.Services;
using CYVIVEX.WPF.Gemini.Framework.Threading;
using CYVIVEX.SmartModelling.UI.Services;
using System.ComponentModel.Composition;
using CYVIVEX.SmartModelling.UI.Workflow.Toolbox.ViewModels;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner;
using System.Linq;
using CYVIVEX.SmartModelling.UI.Modules;


namespace CYVIVEX.SmartModelling.UI.Workflow.Toolbox.Commands
{
    [CommandDefinition]
    public class OpenWorkflowToolboxCommandDefinition : CommandDefinition
    {
        public const string CommandName = "Tools.OpenWorkflowToolbox";

        public override string Name
        {
            get { return CommandName; }
        }

        public override string Text
        {
            get { return "Workflow Toolbox"; }
        }

        public override string ToolTip
        {
            get { return "Workflow Toolbox"; }
        }

        public override Uri IconSource
        {
            get
            {
                return new Uri(@"pack://application:,,,/CYVIVEX.SmartModelling.UI;component/Images/Types/Workflow_v2.png");
            }
        }

    }

    [CommandHandler]
    public class OpenWorkflowToolboxCommandHandler : CommandHandlerBase<OpenWorkflowToolboxCommandDefinition>
    {
        private readonly IShell _shell;

        [ImportingConstructor]
        public OpenWorkflowToolboxCommandHandler(IShell shell)
        {
            _shell = shell;
        }

        public override void Update(Command command)
        {
            // Enabled only while a current project exists and at least one open document
            // implements IWorkflowDesignerModule; the search stops at the first match.
            command.Enabled = (SmartModelerObjectService.CurrentProject != null)
                                && (_shell.Documents.OfType<IWorkflowDesignerModule>().FirstOrDefault() != null);
        }

        

        public override Task Run(Command command)
        {
            // The toolbox view model is exported under its own type, and that type is what is
            // requested here.
            _shell.ShowTool<WorkflowToolboxViewModel>();

            // The work is synchronous, so an already completed task is returned.
            return TaskUtility.Completed;
        }
    }
}
