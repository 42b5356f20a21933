/*
 * Fills the categories of a workflow designer ToolboxControl from three sources: the product's own
 * activity list, plugin activity types from the environment's injection manager, and a fixed set
 * of built-in System.Activities types. Init stores the control and calls LoadToolbox, which clears
 * the control, gathers the categories in m_categories, sorts them by name and adds them to the
 * control. Custom and injected activities are grouped by the name in their Category attribute.
 * Their labels come from a DisplayName attribute, or from the type name when there is none.
 * Built-in categories are appended as separate objects, so a name they share with a custom
 * category appears twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using System.Activities.Presentation.Toolbox;
using System.Activities.Statements;
using System.Activities.Core.Presentation.Factories;
using System.ComponentModel.Composition;
using System.Windows;
using CYVIVEX.WPF.Gemini.Framework;
using CYVIVEX.WPF.Gemini.Framework.Services;
using CYVIVEX.SmartModelling.UI.Services;
using System.Reflection;
using CYVIVEX.SmartModelling.UI.Modules;
using System.Diagnostics;
using CYVIVEX.WorkflowBase;
using CYVIVEX.WorkflowBase.Attributes;

namespace CYVIVEX.SmartModelling.UI.Workflow.Toolbox.ViewModels
{
    [Export(typeof(WorkflowToolboxViewModel))]
    public class WorkflowToolboxViewModel : Tool
    {
        /// <summary>
        /// Custom activity types from the most recent load, sorted by type name in
        /// LoadCYVIVEXToolbox.
        /// </summary>
        private List<Type> m_customActivities;
        /// <summary>
        /// Set by Init; it must be non-null before LoadToolbox runs, because that method accesses
        /// its Categories directly.
        /// </summary>
        private ToolboxControl m_toolBox = null;
        /// <summary>
        /// Working list rebuilt on each LoadToolbox; GetCategory searches it and appends new
        /// categories to it.
        /// </summary>
        private List<ToolboxCategory> m_categories = null;

        #region Constructors
        [ImportingConstructor]
        public WorkflowToolboxViewModel(IEventAggregator eventAggregator)
        {
        }
        #endregion

        #region Tool Members
        public override PaneLocation PreferredLocation
        {
            get { return PaneLocation.Left; }
        }
        #endregion

        #region IDocument Members
        public override string DisplayName
        {
            get { return "Activities"; }
        }

        public override Uri IconSource
        {
            get
            {
                return new Uri(@"pack://application:,,,/CYVIVEX.SmartModelling.UI;component/Images/Types/Workflow_v2.png");
            }
        }
        #endregion

        /// <summary>
        /// Initializes the specified tool box.
        /// </summary>
        /// <param name="toolBox">The tool box.</param>
        public void Init(ToolboxControl toolBox)
        {
            m_toolBox = toolBox;
            // Each call rebuilds the whole toolbox, so calling Init again replaces the earlier
            // contents rather than adding to them.
            LoadToolbox();
        }

        private void LoadToolbox()
        {
            // A fresh list keeps categories from a previous load from being carried over.
            m_categories = new List<ToolboxCategory>();

            m_toolBox.Categories.Clear();
            // Custom activities load first, so their categories exist when injected types with the
            // same category name are looked up and merged into them.
            LoadCYVIVEXToolbox();
            LoadInjectedToolbox();
            LoadMicrosoftToolbox();

            // sort categories alphabetically
            List<ToolboxCategory> lcat = m_categories.OrderBy(x => x.CategoryName).ToList();

            // Categories are added in name order, so "Collection" comes before "ControlFlow".
            // Activities without a Category attribute fall into a category with a null name, which
            // the default string ordering places first.
            foreach (ToolboxCategory cat in lcat)
            {
                try
                {
                    m_toolBox.Categories.Add(cat);
                }
                catch (Exception e)
                {
                    // A failed Add is posted as an error message under the pane's display name,
                    // and the remaining categories are still added.
                    SmartModelerUIService.PostSmartMessage(this, e.Message, SmartModelerUIService.SmartMessageItemType.Error, this.DisplayName);
                }
            }


        }

        /// <summary>
        /// Adds seven fixed categories of built-in activities. Generic activities are listed as
        /// open generic types such as Switch&lt;&gt;. ForEach&lt;T&gt; is represented by its
        /// designer factory type, ForEachWithBodyFactory&lt;&gt;.
        /// </summary>
        private void LoadMicrosoftToolbox()
        {
            //	Control flow
            m_categories.AddRange(new List<ToolboxCategory>()
		{
                new ToolboxCategory("ControlFlow")
                {
                    new ToolboxItemWrapper(typeof(DoWhile), "DoWhile"),
                    new ToolboxItemWrapper(typeof(ForEachWithBodyFactory<>), "ForEach<T>"),
                    new ToolboxItemWrapper(typeof(If), "If"),
                    new ToolboxItemWrapper(typeof(Parallel), "Parallel"),
                    new ToolboxItemWrapper(typeof(ParallelForEach<>), "ParallelForEach<T>"),
                    new ToolboxItemWrapper(typeof(Pick), "Pick"),
                    new ToolboxItemWrapper(typeof(PickBranch), "PickBranch"),
                    new ToolboxItemWrapper(typeof(Sequence), "Sequence"),
                    new ToolboxItemWrapper(typeof(Switch<>), "Switch<T>"),
                    new ToolboxItemWrapper(typeof(While), "While")
                },
                new ToolboxCategory("Flowchart")
                {
                    new ToolboxItemWrapper(typeof(Flowchart), "Flowchart"),
                    new ToolboxItemWrapper(typeof(FlowSwitch<>), "FlowSwitch<T>"),
                    new ToolboxItemWrapper(typeof(FlowDecision), "FlowDecision")
                },
                new ToolboxCategory("Runtime")
                {
                    new ToolboxItemWrapper(typeof(Persist), "Persist"),
                    new ToolboxItemWrapper(typeof(TerminateWorkflow), "TerminateWorkflow")
                },
                new ToolboxCategory("Primitives")
                {
                    new ToolboxItemWrapper(typeof(Assign), "Assign"),
                    new ToolboxItemWrapper(typeof(Assign<>), "Assign<T>"),
                    new ToolboxItemWrapper(typeof(Delay), "Delay"),
                    new ToolboxItemWrapper(typeof(InvokeMethod), "InvokeMethod"),
                    new ToolboxItemWrapper(typeof(WriteLine), "WriteLine")
                },
                new ToolboxCategory("Transaction")
                {
                    new ToolboxItemWrapper(typeof(CancellationScope), "CancellationScope"),
                    new ToolboxItemWrapper(typeof(CompensableActivity), "CompensableActivity"),
                    new ToolboxItemWrapper(typeof(Compensate), "Compensate"),
                    new ToolboxItemWrapper(typeof(Confirm), "Confirm"),
                    new ToolboxItemWrapper(typeof(TransactionScope), "TransactionScope")
                },
                new ToolboxCategory("Collection")
                {
                    new ToolboxItemWrapper(typeof(AddToCollection<>), "AddToCollection<T>"),
                    new ToolboxItemWrapper(typeof(ClearCollection<>), "ClearCollection<T>"),
                    new ToolboxItemWrapper(typeof(ExistsInCollection<>), "ExistsInCollection<T>"),
                    new ToolboxItemWrapper(typeof(RemoveFromCollection<>), "RemoveFromCollection<T>")
                },
                new ToolboxCategory("ErrorHandling")
                {
                    new ToolboxItemWrapper(typeof(Rethrow), "Rethrow"),
                    new ToolboxItemWrapper(typeof(Throw), "Throw"),
                    new ToolboxItemWrapper(typeof(TryCatch), "TryCatch")
                }
		});

        }

        private void LoadCYVIVEXToolbox()
        {
            m_customActivities = CYVIVEXActivities.ActivityList();
            // Sorting by short type name fixes the order of items within each category. Because
            // the order follows type names rather than labels, a type Alpha labelled "Zed" still
            // comes before a type Beta.
            m_customActivities.Sort(delegate(Type t1, Type t2) { return t1.Name.CompareTo(t2.Name); });

            foreach (Type activity in m_customActivities)
            {
                // Abstract types cannot be instantiated, so they are never offered as toolbox
                // items.
                if (!activity.IsAbstract)
                    GetCategory(activity).Add(new ToolboxItemWrapper(activity, GetDisplayName(activity)));
            }
        }

        private void LoadInjectedToolbox()
        {
            // If either the environment or its injection manager is null, no plugin activities are
            // added.
            if (SmartModelerObjectService.CYVIVEXEnvironment != null)
            {
                var manager = SmartModelerObjectService.CYVIVEXEnvironment.GetInjectionManager();
                if (manager != null)
                {
                    // Any exception raised while enumerating or adding plugin types is swallowed.
                    // Items added before the failure stay, and the rest are dropped silently.
                    try
                    {
                        foreach (Type activity in manager.PluginTypes<IUBIKActivity>(CYVIVEX.Injection.TargetApplication.SmartModeler))
                        {
                            if (!activity.IsAbstract)
                            {
                                GetCategory(activity).Add(new ToolboxItemWrapper(activity, GetDisplayName(activity)));
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the type name and replaces it with each DisplayName attribute found, so the
        /// last one returned wins. For example, a type Foo carrying DisplayName "Bar" is labelled
        /// "Bar".
        /// </summary>
        private string GetDisplayName(Type activity)
        {
            var attr = Attribute.GetCustomAttributes(activity);
            string displayName = activity.Name;
            foreach (var a in attr)
            {
                if (a is DisplayName) displayName = ((DisplayName)a).Value;
            }
            return displayName;
        }

        /// <summary>
        /// Reads the name from the Category attribute in the same way as GetDisplayName, with the
        /// last one found winning. With no such attribute the name stays null, and all such types
        /// share one category looked up by a null name.
        /// </summary>
        private ToolboxCategory GetCategory(Type activity)
        {
            ToolboxCategory cat = null;

            var attr = Attribute.GetCustomAttributes(activity);
            string catname = null;
            foreach (var a in attr)
            {
                if (a is Category) catname = ((Category)a).Value;
            }

            // The match is an exact, case-sensitive comparison. On a miss a new category is
            // created and registered, so later types with the same name join it.
            cat = m_categories.FirstOrDefault(x => x.CategoryName == catname);
            if (cat == null)
            {
                cat = new ToolboxCategory(catname);
                m_categories.Add(cat);
            }
            return cat;
        }

    }
}
