/*
 * An empty marker interface for workflow designer documents, extending IDocument.
 */
using CYVIVEX.WPF.Gemini.Framework;

namespace CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner
{
    public interface IWorkflowDesignerModule : IDocument
    {
    }
}
