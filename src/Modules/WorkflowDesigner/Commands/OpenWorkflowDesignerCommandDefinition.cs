/*
 * Defines the command named File.OpenWorkflowDesigner with its menu text, tooltip and icon, and
 * exports a Ctrl+W shortcut for it. The menu item and the command handler find this command
 * through the definition type.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;
using CYVIVEX.WPF.Gemini.Framework.Commands;


namespace CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.Commands
{
    [CommandDefinition]
    public class OpenWorkflowDesignerCommandDefinition : CommandDefinition
    {
        /// <summary>
        /// Name returns this constant, so the command is identified by this string.
        /// </summary>
        public const string CommandName = "File.OpenWorkflowDesigner";

        [Export]
        public static CommandKeyboardShortcut KeyGesture =
            new CommandKeyboardShortcut<OpenWorkflowDesignerCommandDefinition>(new KeyGesture(Key.W, ModifierKeys.Control),5);

        public override string Name
        {
            get { return CommandName; }
        }

        public override string Text
        {
            get { return "Workflow Designer"; }
        }

        public override string ToolTip
        {
            get { return "Workflow Designer"; }
        }

        public override System.Uri IconSource
        {
            get {
                // The pack URI loads the icon from the Images folder of the workflow UI assembly,
                // so the image must be built into that assembly as a resource.
                return new Uri(@"pack://application:,,,/CYVIVEX.SmartModelling.UI.Workflow;component/Images/Workflow_v2.png", UriKind.Absolute);
            }
        }
    }
}
