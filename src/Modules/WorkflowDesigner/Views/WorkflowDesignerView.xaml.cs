/*
 * Code-behind for the workflow designer view; it only initializes the components defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.Views
{
    public partial class WorkflowDesignerView : UserControl
    {
        public WorkflowDesignerView()
        {
            this.InitializeComponent();
        }
    }
}
