/*
 * Registers the workflow editor for files ending in .uwf. It gets new documents from the IoC
 * container and passes new and open requests on to the workflow designer view model. New and Open
 * cast the document to WorkflowDesignerViewModel, so Create must return that type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.IO;
using CYVIVEX.WPF.Gemini.Framework.Services;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.ViewModels;
using CYVIVEX.WPF.Gemini.Framework;
using Caliburn.Micro;


namespace CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner
{
    [Export(typeof(IEditorProvider))]
    public class EditorProvider : IEditorProvider
    {
        [ImportingConstructor]
        public EditorProvider()
        {
        }

        #region IEditorProvider Members

        public IEnumerable<EditorFileType> FileTypes
        {
            get
            {
                List<EditorFileType> editorTypes = new List<EditorFileType>();
                editorTypes.Add(new EditorFileType("CYVIVEX Workflow", ".uwf"));
                return editorTypes;
            }
        }

        public bool Handles(string path)
        {
            string extension = Path.GetExtension(path);
            // The comparison is case-sensitive, so "flow.UWF" is not handled. A path with no
            // extension gives an empty string and returns false.
            if (extension == ".uwf") return true;
            return false;
        }

        public IDocument Create()
        {
            // IWorkflowDesignerModule is exported as non-shared, so each call builds a fresh view
            // model.
            return IoC.Get<IWorkflowDesignerModule>();
        }

        public async Task New(IDocument document, string name)
        {
            // The cast throws InvalidCastException if the document is not a
            // WorkflowDesignerViewModel.
            await ((WorkflowDesignerViewModel)document).New(name);
        }

        public async Task Open(IDocument document, string path)
        {
            await ((WorkflowDesignerViewModel)document).Load(path);
        }

        #endregion

    }
}
