/*
 * Exports the workflow designer menu item at order 0 in the shared workflow menu group, ahead of
 * the toolbox item at order 1.
 */
using System.ComponentModel.Composition;
using CYVIVEX.WPF.Gemini.Framework.Menus;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.Commands;

namespace CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner
{
    public static class MenuDefinitions
    {
        [Export]
        public static MenuItemDefinition OpenWorkflowDesignerMenuItem = new CommandMenuItemDefinition<OpenWorkflowDesignerCommandDefinition>(
            CYVIVEX.SmartModelling.UI.Modules.MenuDefinitions.SMMenuWorkflowGroup, 0);        
    }
}
