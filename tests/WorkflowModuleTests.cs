/*
 * Tests for the workflow module: which files the editor provider accepts, and when the commands
 * that open the designer, toolbox and inspector are enabled. A private Shell only records opened
 * documents, so handlers can inspect Documents. Enabled calls a handler's Update on a fresh
 * Command and reads the result back. Dispose runs after each test and clears the static
 * CurrentProject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowEditor.Commands;
using CYVIVEX.SmartModelling.UI.Services;
using CYVIVEX.SmartModelling.UI.Workflow.Inspector.Commands;
using CYVIVEX.SmartModelling.UI.Workflow.Toolbox.Commands;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Commands;
using CYVIVEX.WPF.Gemini.Framework.Services;
using Xunit;

namespace CYVIVEX.SmartModelling.UI.Workflow.Tests
{
    // One class, so that the tests that set the shell's current project run one at a time.
    public class WorkflowModuleTests : IDisposable
    {
        /// <summary>
        /// Documents are kept in opening order and never shown; ShowTool throws
        /// NotSupportedException.
        /// </summary>
        private class Shell : IShell
        {
            public readonly List<IDocument> Opened = new List<IDocument>();

            public IEnumerable<IDocument> Documents
            {
                get { return Opened; }
            }

            public void OpenDocument(IDocument document)
            {
                Opened.Add(document);
            }

            public T ShowTool<T>() where T : Tool
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Not a workflow designer document, so the toolbox and inspector commands must stay
        /// disabled while it is the only document.
        /// </summary>
        private class OtherDocument : Document
        {
        }

        /// <summary>
        /// Counts as a workflow document only because it implements IWorkflowDesignerModule.
        /// </summary>
        private class WorkflowDocument : Document, IWorkflowDesignerModule
        {
        }

        /// <summary>
        /// A new Command starts with Enabled false, so the result is exactly what Update set; the
        /// handler is never run.
        /// </summary>
        private static bool Enabled<T>(ICommandHandler<T> handler) where T : CommandDefinition
        {
            var command = new Command();
            handler.Update(command);
            return command.Enabled;
        }

        public void Dispose()
        {
            SmartModelerObjectService.CurrentProject = null;
        }

        [Fact]
        public void EditorProviderHandlesWorkflowFilesOnly()
        {
            var provider = new EditorProvider();

            Assert.True(provider.Handles("/projects/line.uwf"));
            Assert.False(provider.Handles("/projects/line.xaml"));
            // Single() also checks that exactly one file type is offered, since it throws on none
            // or several.
            Assert.Equal(".uwf", provider.FileTypes.Single().FileExtension);
        }

        [Fact]
        public void WorkflowDesignerCommandNeedsAProject()
        {
            var handler = new OpenWorkflowDesignerCommandHandler(new Shell());

            // CurrentProject starts out null here because Dispose cleared it after the previous
            // test; any non-null object then counts as a project.
            Assert.False(Enabled(handler));
            SmartModelerObjectService.CurrentProject = new object();
            Assert.True(Enabled(handler));
        }

        [Fact]
        public void ToolboxAndInspectorCommandsNeedAProjectAndAWorkflowDocument()
        {
            var shell = new Shell();
            Func<bool>[] commands =
            {
                () => Enabled(new OpenWorkflowToolboxCommandHandler(shell)),
                () => Enabled(new OpenWorkflowInspectorCommandHandler(shell))
            };

            shell.OpenDocument(new OtherDocument());
            // Opening a document that is not a workflow document and setting a project leaves the
            // commands disabled.
            SmartModelerObjectService.CurrentProject = new object();
            Assert.All(commands, enabled => Assert.False(enabled()));

            shell.OpenDocument(new WorkflowDocument());
            // Adding a workflow document enables both commands, even though the other document is
            // still open.
            Assert.All(commands, enabled => Assert.True(enabled()));

            SmartModelerObjectService.CurrentProject = null;
            // Clearing the project disables both commands again with the workflow document still
            // open, so both conditions are needed.
            Assert.All(commands, enabled => Assert.False(enabled()));
        }
    }
}
