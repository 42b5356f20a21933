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
        }

        private WorkflowToolboxViewModel ViewModel
        {
            get { return (WorkflowToolboxViewModel)this.DataContext; }
        }
    }
}
