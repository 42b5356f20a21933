using System.Windows;
using System.Windows.Controls;
using CYVIVEX.SmartModelling.UI.Workflow.Toolbox.ViewModels;

namespace CYVIVEX.SmartModelling.UI.Workflow.Toolbox.Views
{
    public partial class WorkflowToolboxView : UserControl
    {
        public WorkflowToolboxView()
        {
            this.InitializeComponent();
            // The view model fills the toolbox once the view is bound to it.
            this.DataContextChanged += (sender, e) => { if (ViewModel != null) ViewModel.Init(toolBox); };
        }

        /// <summary>
        /// A DataContext of another type throws InvalidCastException; null yields null, which the
        /// handler above skips.
        /// </summary>
        private WorkflowToolboxViewModel ViewModel
        {
            get { return (WorkflowToolboxViewModel)this.DataContext; }
        }
    }
}
