/*
 * Handles the open-designer command. The command is enabled only while a current project exists.
 * Running it builds a new designer view model directly, starts it as a new document and opens it
 * in the shell.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.Commands;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.ViewModels;
using CYVIVEX.SmartModelling.UI.Services;
using CYVIVEX.WPF.Gemini.Framework.Commands;
using CYVIVEX.WPF.Gemini.Framework.Services;
using CYVIVEX.WPF.Gemini.Framework.Threading;

namespace CYVIVEX.SmartModelling.UI.Modules.WorkflowEditor.Commands
{
    [CommandHandler]
    public class OpenWorkflowDesignerCommandHandler : CommandHandlerBase<OpenWorkflowDesignerCommandDefinition>
    {
        private readonly IShell _shell;

        [ImportingConstructor]
        public OpenWorkflowDesignerCommandHandler(IShell shell)
        {
            _shell = shell;
        }

        public override void Update(Command command)
        {
            // While no project is loaded, the command stays disabled.
            command.Enabled = SmartModelerObjectService.CurrentProject != null;
        }

        public override Task Run(Command command)
        {
            var wfd = new WorkflowDesignerViewModel();
            // Name is still empty here, so DoNew sets it to Untitled.uwf and CreateNew builds an
            // empty root activity before the shell shows the document.
            wfd.New("Untitled.uwf");
            _shell.OpenDocument(wfd);
            
            return TaskUtility.Completed;
        }
    }   
}
