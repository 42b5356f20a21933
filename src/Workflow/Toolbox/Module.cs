/*
 * Exports the toolbox as a framework module. Its PostInitialize override does nothing.
 */
using System.ComponentModel.Composition;
using System.Windows;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Commands;
using CYVIVEX.SmartModelling.UI.Workflow.Toolbox.Commands;

namespace CYVIVEX.SmartModelling.UI.Workflow.Toolbox
{
    [Export(typeof(IModule))]
    public class Module : ModuleBase
    {
        public override void PostInitialize()
        {
        }
    }
}
