// Stand-in for the Smart Modeler shell: the shortest WPF program that loads the workflow module
// with MEF and does the shell's part for it. It needs Windows, as WPF and the workflow designer do.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using CYVIVEX.SmartModelling.UI.Commands;
using CYVIVEX.SmartModelling.UI.Modules.Debugable.Commands;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowDesigner.ViewModels;
using CYVIVEX.SmartModelling.UI.Modules.WorkflowEditor.Commands;
using CYVIVEX.SmartModelling.UI.Services;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Commands;
using CYVIVEX.WPF.Gemini.Framework.Services;

namespace CYVIVEX.SmartModelling.Host
{
    public class Shell : IShell
    {
        private readonly List<IDocument> _documents = new List<IDocument>();
        private readonly ContentControl _left = new ContentControl { Width = 250 };
        private readonly ContentControl _right = new ContentControl { Width = 250 };
        private readonly ContentControl _center = new ContentControl();
        private string _path;

        [STAThread]
        public static void Main(string[] args)
        {
            var application = new Application();
            var shell = new Shell();
            var container = new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(EditorProvider).Assembly), new AssemblyCatalog(typeof(IShell).Assembly)));
            var batch = new CompositionBatch();
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            batch.AddExportedValue<IShell>(shell);
            container.Compose(batch);
            IoC.GetInstance = (type, key) => container.GetExportedValue<object>(key ?? AttributedModelServices.GetContractName(type));

            foreach (var module in container.GetExportedValues<IModule>())
                module.PostInitialize();
            SmartModelerObjectService.CurrentProject = new object();

            var provider = container.GetExportedValues<IEditorProvider>().FirstOrDefault(p => args.Length > 0 && p.Handles(args[0]));
            if (provider != null)
            {
                var document = provider.Create();
                provider.Open(document, args[0]).Wait();
                shell._path = Path.GetFullPath(args[0]);
                shell.OpenDocument(document);
            }
            else Execute(container.GetExportedValue<OpenWorkflowDesignerCommandHandler>());

            application.Run(shell.CreateWindow());
        }

        public IEnumerable<IDocument> Documents
        {
            get { return _documents; }
        }

        private WorkflowDesignerViewModel Document
        {
            get { return (WorkflowDesignerViewModel)_documents.Last(); }
        }

        public void OpenDocument(IDocument document)
        {
            _documents.Add(document);
            _center.Content = ViewFor(document);
            document.Activate();
        }

        public T ShowTool<T>() where T : Tool
        {
            var tool = IoC.Get<T>();
            var pane = tool.PreferredLocation == PaneLocation.Left ? _left : _right;
            if (pane.DataContext != tool)
            {
                pane.DataContext = tool;
                pane.Content = ViewFor(tool);
            }
            tool.IsVisible = true;
            return tool;
        }

        /// <summary>The view of ...ViewModels.XViewModel is ...Views.XView, bound to it.</summary>
        private static FrameworkElement ViewFor(object viewModel)
        {
            var type = viewModel.GetType();
            var viewName = type.FullName.Replace(".ViewModels.", ".Views.").Replace("ViewModel", "View");
            var view = (FrameworkElement)Activator.CreateInstance(type.Assembly.GetType(viewName));
            view.DataContext = viewModel;
            return view;
        }

        private static void Execute<T>(ICommandHandler<T> handler) where T : CommandDefinition
        {
            var command = new Command();
            handler.Update(command);
            if (command.Enabled)
                handler.Run(command);
        }

        private Window CreateWindow()
        {
            var toolBar = new ToolBar();
            toolBar.Items.Add(Button("Save", () => Document.Save(_path ?? Path.GetFullPath(Document.Name))));
            toolBar.Items.Add(Button("Confirm", () => Execute<ConfirmCommandDefinition>(Document)));
            toolBar.Items.Add(Button("Run", () => Execute<RunCommandDefinition>(Document)));
            DockPanel.SetDock(toolBar, Dock.Top);
            DockPanel.SetDock(_left, Dock.Left);
            DockPanel.SetDock(_right, Dock.Right);
            var panel = new DockPanel();
            foreach (var child in new FrameworkElement[] { toolBar, _left, _right, _center })
                panel.Children.Add(child);

            var window = new Window { Title = "Smart Modeler", Content = panel };
            window.Closing += (sender, e) => Document.CanClose(canClose =>
            {
                e.Cancel = !canClose;
                if (canClose)
                    Document.Deactivate(true);
            });
            return window;
        }

        private static Button Button(string text, Action click)
        {
            var button = new Button { Content = text };
            button.Click += (sender, e) => click();
            return button;
        }
    }
}
