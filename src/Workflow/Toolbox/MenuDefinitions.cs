/*
 * Exports the workflow toolbox menu item at order 1 in the shared workflow menu group, after the
 * designer item at order 0.
 */
using System.ComponentModel.Composition;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Menus;
using CYVIVEX.SmartModelling.UI.Workflow.Toolbox.Commands;

namespace CYVIVEX.SmartModelling.UI.Workflow.Toolbox
{
    public static class MenuDefinitions
    {
        [Export]
        public static MenuItemDefinition OpenWorkflowToolboxMenuItem = new CommandMenuItemDefinition<OpenWorkflowToolboxCommandDefinition>(
            CYVIVEX.SmartModelling.UI.Modules.MenuDefinitions.SMMenuWorkflowGroup, 1);
    }
}
