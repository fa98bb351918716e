// Stand-in for the ERP host (Soneta.Business.UI, .ImpExp, .Licence): plain holders of what the
// add-ons hand to the host's UI, the import filter base and the licence question. Not the host itself.
using System;
using System.Collections;

namespace Soneta.Business.UI
{
    public enum MessageBoxInformationType { None, Warning, Error }

    public class MessageBoxInformation
    {
        public MessageBoxInformation() { }
        public MessageBoxInformation(string caption) => Caption = caption;

        public string Caption { get; set; }
        public string Text { get; set; }
        public MessageBoxInformationType Type { get; set; }
        public Func<object> OKHandler { get; set; }
    }

    public class FileDialogInfo
    {
        public string Title { get; set; }
        public string Filter { get; set; }
    }

    public class ContextEventArgs : EventArgs
    {
        public ContextEventArgs(Context context) => Context = context;
        public Context Context { get; }
    }

    public class CreateViewEventArgs : ContextEventArgs
    {
        public CreateViewEventArgs(Context context) : base(context) { }
        public IEnumerable DataSource { get; set; }
    }

    public class ActionEventArgs : ContextEventArgs
    {
        public enum Actions { New, Delete }

        public ActionEventArgs(Context context, Actions action, object focusedData) : base(context)
        {
            Action = action;
            FocusedData = focusedData;
        }

        public Actions Action { get; }
        public object FocusedData { get; set; }
    }

    public delegate void ContextEventHandler(object sender, ContextEventArgs args);
    public delegate void CreateViewEventHandler(object sender, CreateViewEventArgs args);

    /// <summary>A grid of a page; the host raises its events.</summary>
    public class ViewInfo
    {
        public event ContextEventHandler InitContext;
        public event CreateViewEventHandler CreateView;
        public event EventHandler<ActionEventArgs> Action;

        public void OnInitContext(ContextEventArgs args) => InitContext?.Invoke(this, args);
        public void OnCreateView(CreateViewEventArgs args) => CreateView?.Invoke(this, args);
        public void OnAction(ActionEventArgs args) => Action?.Invoke(this, args);
    }
}

namespace Soneta.Business.ImpExp
{
    public abstract class ImportFilter
    {
        /// <summary>Injected by the host.</summary>
        public Login Login { get; set; }

        public abstract object CreateReader10();
    }
}

namespace Soneta.Business.Licence
{
    /// <summary>Stand-in for the host's licences: no add-on module is licensed here, ever.</summary>
    public static class AddonLicence
    {
        public static bool IsLicensed(Context cx, string module) => false;
    }
}
