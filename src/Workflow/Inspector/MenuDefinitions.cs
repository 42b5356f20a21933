/*
 * Exports a menu item that places the open-inspector command in the modelling menu's workflow
 * group, with 2 as its order within that group.
 */
using CYVIVEX.WPF.Gemini.Framework.Menus;
using System.ComponentModel.Composition;
using CYVIVEX.SmartModelling.UI.Workflow.Inspector.Commands;
using CYVIVEX.SmartModelling.UI.Modules;

namespace CYVIVEX.SmartModelling.UI.Workflow.Inspector
{
    public static class MenuDefinitions
    {
        [Export]
        public static MenuItemDefinition OpenWorkflowInspectorMenuItem =
            new CommandMenuItemDefinition<OpenWorkflowInspectorCommandDefinition>(CYVIVEX.SmartModelling.UI.Modules.MenuDefinitions.SMMenuWorkflowGroup, 2);
    }
}
