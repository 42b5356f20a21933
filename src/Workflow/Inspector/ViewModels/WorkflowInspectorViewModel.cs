/*
 * View model for a tool pane, docked on the right, that holds a WorkflowDesigner assigned from
 * outside. It is MEF-exported under its own type so the shell can request it by that type. The
 * injected event aggregator is not stored. Setting the Designer property raises a change
 * notification so that bindings pick up the new designer.
 */
using System;
using System.Activities.Presentation;
using Caliburn.Micro;
using System.ComponentModel.Composition;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Services;

namespace CYVIVEX.SmartModelling.UI.Workflow.Inspector.ViewModels
{
    [Export(typeof(WorkflowInspectorViewModel))]
    public class WorkflowInspectorViewModel : Tool
    {
        private WorkflowDesigner _wfDesigner;

        #region Constructors
        [ImportingConstructor]
        public WorkflowInspectorViewModel(IEventAggregator eventAggregator)
        {
        }
        #endregion

        #region Tool Members
        public override PaneLocation PreferredLocation
        {
            get { return PaneLocation.Right; }
        }
        #endregion

        #region IDocument Members
        public override string DisplayName
        {
            get { return "Workflow"; }
        }

        public override Uri IconSource
        {
            get
            {
                return new Uri(@"pack://application:,,,/CYVIVEX.SmartModelling.UI;component/Images/Types/Workflow_v2.png");
            }
        }
        #endregion

        public WorkflowDesigner Designer
        {
            get { return _wfDesigner; }
            // The notification is raised on every set, even when the same designer is assigned
            // again.
            set { _wfDesigner = value; NotifyOfPropertyChange(() => this.Designer); }
        }

    }
}
