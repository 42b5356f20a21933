// Stand-in for the maker's shell framework (CYVIVEX.WPF.Gemini): the documents, tools, modules,
// services, commands and menus that the workflow module uses, with only the members it calls.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;
using CYVIVEX.WPF.Gemini.Framework.Commands;

namespace CYVIVEX.WPF.Gemini.Framework
{
    public interface IDocument
    {
        void Activate();
        void Deactivate(bool close);
        void CanClose(Action<bool> callback);
    }

    public interface IModule
    {
        void PostInitialize();
    }

    public abstract class ModuleBase : IModule
    {
        public abstract void PostInitialize();
    }

    public enum PaneLocation { Left, Right }

    /// <summary>
    /// Base of documents and tools. A shell calls Activate when it opens a document, and CanClose,
    /// then Deactivate, when it closes one.
    /// </summary>
    public abstract class LayoutItemBase : PropertyChangedBase
    {
        private string _displayName;

        public virtual string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; NotifyOfPropertyChange(); }
        }

        public virtual Uri IconSource
        {
            get { return null; }
        }

        public void Activate()
        {
            OnActivate();
        }

        public void Deactivate(bool close)
        {
            OnDeactivate(close);
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        public virtual void CanClose(Action<bool> callback)
        {
            callback(true);
        }

        public virtual void TryClose(bool? dialogResult = null)
        {
            CanClose(canClose => { if (canClose) Deactivate(true); });
        }
    }

    public abstract class Document : LayoutItemBase, IDocument
    {
    }

    public abstract class PersistedDocument : Document
    {
        private bool _isDirty;

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(DisplayName));
            }
        }

        public virtual bool ShouldReopenOnStart
        {
            get { return false; }
        }

        public async Task New(string fileName)
        {
            DisplayName = fileName;
            await DoNew();
            IsDirty = false;
        }

        public async Task Load(string filePath)
        {
            await DoLoad(filePath);
            IsDirty = false;
        }

        public async Task Save(string filePath)
        {
            await DoSave(filePath);
            IsDirty = false;
        }

        protected abstract Task DoNew();

        protected abstract Task DoLoad(string filePath);

        protected abstract Task DoSave(string filePath);
    }

    public abstract class Tool : LayoutItemBase
    {
        private bool _isVisible;

        public abstract PaneLocation PreferredLocation { get; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; NotifyOfPropertyChange(); }
        }
    }
}

namespace CYVIVEX.WPF.Gemini.Framework.Services
{
    public interface IShell
    {
        IEnumerable<IDocument> Documents { get; }

        void OpenDocument(IDocument document);

        T ShowTool<T>() where T : Tool;
    }

    public interface IEditorProvider
    {
        IEnumerable<EditorFileType> FileTypes { get; }

        bool Handles(string path);

        IDocument Create();

        Task New(IDocument document, string name);

        Task Open(IDocument document, string path);
    }

    public class EditorFileType
    {
        public EditorFileType(string name, string fileExtension)
        {
            Name = name;
            FileExtension = fileExtension;
        }

        public string Name { get; private set; }

        public string FileExtension { get; private set; }
    }
}

namespace CYVIVEX.WPF.Gemini.Framework.Commands
{
    public abstract class CommandDefinition
    {
        public abstract string Name { get; }

        public abstract string Text { get; }

        public abstract string ToolTip { get; }

        public virtual Uri IconSource
        {
            get { return null; }
        }
    }

    /// <summary>Exports a command definition under its own type, for a shell to find.</summary>
    public class CommandDefinitionAttribute : ExportAttribute
    {
    }

    /// <summary>Exports a command handler under its own type, for a shell to find.</summary>
    public class CommandHandlerAttribute : ExportAttribute
    {
    }

    public class Command
    {
        public bool Enabled { get; set; }
    }

    public interface ICommandHandler<TCommandDefinition> where TCommandDefinition : CommandDefinition
    {
        void Update(Command command);

        Task Run(Command command);
    }

    public abstract class CommandHandlerBase<TCommandDefinition> : ICommandHandler<TCommandDefinition>
        where TCommandDefinition : CommandDefinition
    {
        public abstract void Update(Command command);

        public abstract Task Run(Command command);
    }

    public abstract class CommandKeyboardShortcut
    {
    }

    public class CommandKeyboardShortcut<TCommandDefinition> : CommandKeyboardShortcut
        where TCommandDefinition : CommandDefinition
    {
        public CommandKeyboardShortcut(KeyGesture keyGesture, int sortOrder)
        {
        }
    }
}

namespace CYVIVEX.WPF.Gemini.Framework.Menus
{
    public class MenuItemGroupDefinition
    {
    }

    public abstract class MenuItemDefinition
    {
    }

    public class CommandMenuItemDefinition<TCommandDefinition> : MenuItemDefinition
        where TCommandDefinition : CommandDefinition
    {
        public CommandMenuItemDefinition(MenuItemGroupDefinition group, int sortOrder)
        {
        }
    }
}

namespace CYVIVEX.WPF.Gemini.Framework.Threading
{
    public static class TaskUtility
    {
        public static readonly Task Completed = Task.FromResult(true);
    }
}
