/*
 * Code-behind for the inspector pane. It loads its XAML and exposes its DataContext as the
 * inspector view model; the cast fails if the DataContext holds some other type.
 */
using CYVIVEX.SmartModelling.UI.Workflow.Inspector.ViewModels;
using System.Windows.Controls;
using System.Windows;

namespace CYVIVEX.SmartModelling.UI.Workflow.Inspector.Views
{
    public partial class WorkflowInspectorView : UserControl
    {
        public WorkflowInspectorView()
        {
            InitializeComponent();
        }

        private WorkflowInspectorViewModel ViewModel
        {
            get { return (WorkflowInspectorViewModel)DataContext; }
        }
    }
}
