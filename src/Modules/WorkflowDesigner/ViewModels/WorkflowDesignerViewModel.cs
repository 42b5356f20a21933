/*
 * Backs a persisted document that hosts a Windows Workflow Foundation designer, loads and saves
 * .uwf XAML, and runs the workflow on the calling thread. InitUI creates the designer control the
 * first time it is needed. Assigning it through Designer also hands it to the inspector tool.
 * Loading rewrites the file's XAML for the current environment and passes it through a temporary
 * file. Saving flushes the designer and rewrites the XAML before writing it. Model edits mark the
 * document dirty, and Run is enabled only while it is clean, so edits must be confirmed before a
 * run.
 */
using System;
using System.Activities;
using System.Activities.Core.Presentation;
using System.Activities.Presentation;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Commands;
using CYVIVEX.WPF.Gemini.Framework.Services;
using CYVIVEX.WPF.Gemini.Framework.Threading;
using System.ComponentModel.Composition.Hosting;
using CYVIVEX.Utility;
using CYVIVEX.SmartModelling.Common.Models;
using CYVIVEX.Compiler;
using CYVIVEX.SmartModelling.UI.Services;
using CYVIVEX.SmartModelling.UI.Modules.Debugable.Commands;
using CYVIVEX.SmartModelling.UI.Workflow.Inspector.ViewModels;
using CYVIVEX.SmartModelling.UI.Commands;
using CYVIVEX.SmartModelling.UI.Modules;
using CYVIVEX.SmartModelling.UI.Workflow.Toolbox.ViewModels;
using Caliburn.Micro;

namespace CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.ViewModels
{
    [Export(typeof(IWorkflowDesignerModule))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WorkflowDesignerViewModel : PersistedDocument, 
        IWorkflowDesignerModule,
        ICommandHandler<ConfirmCommandDefinition>,
        ICommandHandler<RunCommandDefinition>,
        ICommandHandler<PauseCommandDefinition>,
        ICommandHandler<StopCommandDefinition>
    {
        /// <summary>
        /// Null until InitUI runs. Run, DoSave and the Confirm handler use it directly, so a New or
        /// Load must come first.
        /// </summary>
        private System.Activities.Presentation.WorkflowDesigner _wfDesigner = null;
        private ActivityBuilder _builder = null;
        private SMWorkflow _workflow = null;
        private WorkflowInvoker _invoker;

        /// <summary>
        /// Name serves as the title and as the identity that Equals compares.
        /// </summary>
        public string Name { get; set; }

        #region Constructor
        //
        // Summary:
        //     Called by the MEF composition service to construct the WorkflowDesignerViewModel class.
        [ImportingConstructor]
        public WorkflowDesignerViewModel()
        {}

        public override string DisplayName
        {
            // Adds an asterisk while the document is dirty, for example "Untitled.uwf*". The
            // setter writes to the base, but the getter always builds the title from Name.
            get { return IsDirty ? Name + "*" : Name; }
            set { base.DisplayName = value; }
        }

        private void LoadFrom(string sourceFile)
        {
            // A null or empty path leaves the designer unchanged.
            if (!string.IsNullOrEmpty(sourceFile))
            {
                InitUI();
                _wfDesigner.Load(sourceFile);
                // Assigning through Designer raises change notification and points the inspector
                // at the loaded designer.
                Designer = _wfDesigner;
            }
        }

        private void LoadFrom(SMWorkflow workflow)
        {
            if (workflow != null)
            {
                InitUI();
                _wfDesigner.Text = workflow.XAML;
                Name = GetName(workflow);
                
                // Text is already set at this point, so the New path reaches CreateNew, which
                // parses the text with Load() instead of starting an empty builder.
                New(Name);
                
                SmartModelerUIService.PostOutputMessage(this, String.Format("Loaded workflow {0}", workflow.DisplayText));
            }
        }

        private void CreateNew()
        {
            InitUI();
            // An empty designer gets a fresh root ActivityBuilder. Text that is already set, as
            // from LoadFrom(SMWorkflow), is parsed by Load() instead.
            if (string.IsNullOrEmpty(_wfDesigner.Text))
            {
                _builder = new ActivityBuilder();
                _builder.Name = "CYVIVEXRootBuilder";
                _wfDesigner.Load(_builder);
            }
            else _wfDesigner.Load();
            Designer = _wfDesigner;
        }

        private void InitUI()
        {
            // Only the first call builds the designer and subscribes ModelChanged. Later calls
            // keep both, so the handler is not attached twice.
            if (_wfDesigner == null)
            {
                _wfDesigner = new System.Activities.Presentation.WorkflowDesigner();
                // These configuration settings, the .NET Framework 4.5 target and allowing
                // untrusted sources, are applied before any Load call on this designer.
                _wfDesigner.Context.Services.GetService<DesignerConfigurationService>().TargetFrameworkName = new FrameworkName(".NETFramework", new Version(4, 5));
                _wfDesigner.Context.Services.GetService<DesignerConfigurationService>().
                              LoadingFromUntrustedSourceEnabled = true;
                // Registers the metadata for the standard activity designers, so built-in
                // activities are shown with their designers.
                new DesignerMetadata().Register();
                _wfDesigner.ModelChanged += new EventHandler(_wfDesigner_ModelChanged);
            }
        }
           
        void _wfDesigner_ModelChanged(object sender, EventArgs e)
        {
            // Any model edit marks the document dirty, which disables Run and enables Confirm.
            IsDirty = true;
        }

        public System.Activities.Presentation.WorkflowDesigner Designer
        {
            get { return _wfDesigner; }
            set
            {
                _wfDesigner = value;
                NotifyOfPropertyChange(() => Designer);
                // Points the inspector taken from IoC at the newly assigned designer.
                var wfInspector = IoC.Get<WorkflowInspectorViewModel>();
                wfInspector.Designer = _wfDesigner;
            }
        }

        public SMWorkflow Workflow
        {
            get { return _workflow; }
            set
            {
                _workflow = value;
                NotifyOfPropertyChange(() => Workflow);
                // Setting Workflow loads it at once. A null value leaves the designer as it is.
                LoadFrom(_workflow);
            }
        }

        /// <summary>
        /// Blocks the calling thread until the workflow finishes, with a timeout of one hour
        /// (TimeSpan 1,0,0). Returns the workflow's outputs, or null if anything throws. Exceptions
        /// go to the output window and the message list and are not rethrown.
        /// </summary>
        public IDictionary<string, object> Run(Dictionary<string,object> parameters)
        {
            IDictionary<string, object> wfOutput = null;
            try
            {
                // Debugger output is forwarded only during this run. The handler is removed after
                // the try block whether or not the call failed.
                Debugger.OutputChanged += Debugger_OutputChanged;              
                _invoker = new WorkflowInvoker(GetRuntimeExecutionRoot());
                SmartModelerUIService.PostOutputMessage(this, string.Format("Executing {0} in main thread, no debugging available", DisplayName));
                // A null dictionary invokes the workflow with no inputs.
                if (parameters == null)
                    wfOutput = _invoker.Invoke(new TimeSpan(1, 0, 0));
                else wfOutput = _invoker.Invoke(parameters, new TimeSpan(1, 0, 0));
                SmartModelerUIService.PostOutputMessage(this, string.Format("{0} finished", DisplayName));
            }
            catch (Exception ex)
            {
                SmartModelerUIService.PostOutputMessage(this, ex.Message);                
                SmartModelerUIService.PostSmartMessage(ex.Source, ex.Message, SmartModelerUIService.SmartMessageItemType.Workflow, this.DisplayName);
            }
            Debugger.OutputChanged -= Debugger_OutputChanged;
            return wfOutput;
        }

        private void Debugger_OutputChanged(object sender, DebuggerEventArgs e)
        {
            SmartModelerUIService.PostOutputMessage(this, e.OutputMessage);
        }

        private Activity GetRuntimeExecutionRoot()
        {
            // Flush moves pending designer edits into Text, so the runtime parses the current
            // XAML. CacheMetadata then prepares the activity tree's metadata before invocation.
            _wfDesigner.Flush();
            Activity executionBuilder = ActivityXamlServices.Load(new StringReader(_wfDesigner.Text));
            WorkflowInspectionServices.CacheMetadata(executionBuilder);
            return executionBuilder;
        }

        public override bool ShouldReopenOnStart
        {
            get { return true; }
        }

        public override void TryClose(bool? dialogResult = default(bool?))
        {
            base.TryClose(dialogResult);
        }

        protected override void OnActivate()
        {
            // Activation points the inspector at this document's designer and shows the toolbox
            // and inspector. Deactivation hides both.
            var wfInspector = IoC.Get<WorkflowInspectorViewModel>();
            wfInspector.Designer = _wfDesigner;
            IoC.Get<IShell>().ShowTool<WorkflowToolboxViewModel>();
            IoC.Get<IShell>().ShowTool<WorkflowInspectorViewModel>();
            base.OnActivate();   
        }

        protected override void OnDeactivate(bool close)
        {
            var wfToolbox = IoC.Get<WorkflowToolboxViewModel>();
            wfToolbox.IsVisible = false;
            var wfInspector = IoC.Get<WorkflowInspectorViewModel>();
            wfInspector.IsVisible = false;
            base.OnDeactivate(close);         
        }

        private string GetName(SMWorkflow workflow)
        {
            // For example, DisplayText "Pricing" gives "Pricing.uwf", and a null workflow gives
            // "Untitled.uwf".
            if (workflow != null) return string.Format("{0}.{1}", workflow.DisplayText, "uwf");
            else return string.Format("{0}.{1}", "Untitled", "uwf");
        }

        #endregion

        #region PersistedDocument Members
        protected override Task DoNew()
        {
            // An existing Name is kept, so a name set by LoadFrom(SMWorkflow) survives.
            if (string.IsNullOrEmpty(Name))
            {
                Name = GetName(null);
                DisplayName = Name;
            }
            CreateNew();
            return TaskUtility.Completed;
        }

        protected override Task DoLoad(string filePath)
        {
            // The XAML is rewritten for the current environment, written to a temp file and loaded
            // from there. The finally block deletes the temp file even if loading throws.
            string xamlText = File.ReadAllText(filePath);
            string xamlTextToLoad = WorkflowUtility.ModifyWorkflowXAML(xamlText, SmartModelerObjectService.CYVIVEXEnvironment);
            string tempFileName = Path.GetTempFileName();
            // Name comes from the path the user opened, not from the temp file.
            Name = Path.GetFileName(filePath);
            DisplayName = Name;
            try
            {
                File.WriteAllText(tempFileName, xamlTextToLoad);
                LoadFrom(tempFileName);
            }
            finally
            {
                File.Delete(tempFileName);
            }
            return TaskUtility.Completed;
        }

        protected override Task DoSave(string filePath)
        {
            // Flushes pending edits first, then rewrites the XAML with the extra literal argument
            // before writing it.
            _wfDesigner.Flush();
            string xamlText = _wfDesigner.Text;
            string xamlTextToSave = WorkflowUtility.ModifyWorkflowXAML(xamlText,SmartModelerObjectService.CYVIVEXEnvironment,"CYVIVEX");
            File.WriteAllText(filePath, xamlTextToSave);
            return TaskUtility.Completed;
        }

        public override void CanClose(Action<bool> callback)
        {
            // Runs a one-step coroutine whose DocumentCloseResult decides from the dirty flag and
            // title whether closing goes ahead. The callback gets true unless the coroutine was
            // cancelled.
            Caliburn.Micro.Coroutine.BeginExecute(CanClose().GetEnumerator(), null,
                (o, e) => callback(!e.WasCancelled));
        }

        private IEnumerable<IResult> CanClose() 
        {
            yield return new DocumentCloseResult(IsDirty, DisplayName);
        }
        #endregion

        #region ICommandHandler<RunCommandDefinition> Members

        void ICommandHandler<ConfirmCommandDefinition>.Update(Command command)
        {
            command.Enabled = IsDirty;
        }

        Task ICommandHandler<ConfirmCommandDefinition>.Run(Command command)
        {
            // Confirming clears the dirty flag without writing to disk and flushes edits into
            // Text, which enables Run again.
            IsDirty = false;
            _wfDesigner.Flush();
            return TaskUtility.Completed;
        }

        void ICommandHandler<RunCommandDefinition>.Update(Command command)
        {
            command.Enabled = !IsDirty;
        }

        Task ICommandHandler<RunCommandDefinition>.Run(Command command)
        {
            // Runs with no inputs and discards the outputs. The returned task is already complete
            // because Run blocks until the workflow ends.
            Run(null);
            return TaskUtility.Completed;
        }

        void ICommandHandler<PauseCommandDefinition>.Update(Command command)
        {
            // Pause and Stop are always disabled, and their Run handlers do nothing.
            command.Enabled = false;
        }

        Task ICommandHandler<PauseCommandDefinition>.Run(Command command)
        {
            return TaskUtility.Completed;
        }

        void ICommandHandler<StopCommandDefinition>.Update(Command command)
        {
            command.Enabled = false;
        }

        Task ICommandHandler<StopCommandDefinition>.Run(Command command)
        {
            return TaskUtility.Completed;
        }
        #endregion

        public override bool Equals(object obj)
        {
            // Two designers are equal when their Names match by ordinal comparison, including when
            // both are null. Any other object type is unequal.
            var other = obj as WorkflowDesignerViewModel;
            if (other != null)
                return string.Equals(Name,other.Name);
            return false;
        }
    }
}
