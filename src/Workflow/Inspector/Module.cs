/*
 * Registers the inspector as a MEF-exported shell module whose post-initialization step does
 * nothing.
 */
using CYVIVEX.WPF.Gemini.Framework;
using System.ComponentModel.Composition;

namespace CYVIVEX.SmartModelling.UI.Workflow.Inspector
{
    [Export(typeof(IModule))]
    public class Module : ModuleBase
    {
        public override void PostInitialize()
        {
        }
    }
}
