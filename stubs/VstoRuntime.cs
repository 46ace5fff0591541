// Stand-in for Windows Office's VSTO runtime: Load and Unload do what it does when Outlook loads and unloads an add-in.
using System;
using Microsoft.Office.Core;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public class StartupObjectAttribute : Attribute { public StartupObjectAttribute(int number) { } }
}

namespace Microsoft.Office.Tools
{
    public class CustomTaskPaneCollection
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public class Factory
    {
        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(object serviceProvider, object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return new CustomTaskPaneCollection();
        }
    }

    public abstract class OutlookAddInBase
    {
        private object application;
        public event EventHandler Startup;
        public event EventHandler Shutdown;
        protected object DataHost { get { return null; } }
        /// <summary>
        /// Ignores the type and cookie and returns the object passed to Load, whereas the VSTO
        /// runtime asks its host for the item.
        /// </summary>
        protected T GetHostItem<T>(Type type, string primaryCookie) { return (T)application; }
        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject() { return null; }
        protected void BeginInit() { }
        protected void EndInit() { }
        protected virtual void OnStartup() { Startup(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { Shutdown(this, EventArgs.Empty); }

        public IRibbonExtensibility Load(object application)
        {
            this.application = application;
            Initialize();
            InitializeDataBindings();
            IRibbonExtensibility ribbon = CreateRibbonExtensibilityObject();
            FinishInitialization();
            return ribbon;
        }

        public void Unload() { OnShutdown(); }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public abstract class RibbonCollectionBase
    {
        /// <summary>
        /// Returns this object itself, whatever the context.
        /// </summary>
        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase { return (T)this; }
    }
}
