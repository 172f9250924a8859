using System;
using Telririo.Tools.sX.Comparer.Extensions;
using Telririo.Tools.sX.Comparer.Localization.Resources;
using Telririo.Tools.sX.Comparer.ViewModel.ActionResult;
using Telririo.Tools.sX.Comparer.ViewModel.Dialogs;

namespace Telririo.Tools.sX.Comparer.ViewModel
{
    /// <summary>
    /// The view model for showing a simple dialog with a header, a message and an action result icon (Info, Warning or Error).
    /// Must be external data content to be shown in a dialog.
    /// Note: the information is limited since in the first phase of development only
    /// information will be shown - later we might expand the functionality of this dialog.
    /// </summary>
    public class MessageViewModel : IDialogContentViewModel
    {
        public string Header { get; set; }
        public string Message { get; set; }
        public ActionResultType ActionResultType { get; set; }

        public MessageViewModel(string message, ActionResultType actionResultType)
        {
            Message = message;
            ActionResultType = actionResultType;
            Header = GetHeaderBasedOnActionResultType(actionResultType);
        }

        /// <summary>
        /// The header is used as given; only the two-argument constructor derives it from the
        /// result type.
        /// </summary>
        public MessageViewModel(string header, string message, ActionResultType actionResultType)
        {
            Header = header;
            Message = message;
            ActionResultType = actionResultType;
        }

        private static string GetHeaderBasedOnActionResultType(ActionResultType actionResultType)
        {
            return actionResultType switch
            {
                ActionResultType.Info => Resources.InfoDialog_Caption,
                ActionResultType.Warning => Resources.ErrorDialog_Caption,
                ActionResultType.Error => Resources.ErrorDialog_Caption,
                _ => throw new ArgumentOutOfRangeException(nameof(actionResultType), actionResultType, null)
            };
        }
    }

    /// <summary>
    /// This class is only added for design time purposes. ViewModel must be generic if it may displayed in different context.
    /// </summary>
    public class TestMessageViewModel : MessageViewModel
    {
        public TestMessageViewModel()
            : base("Dummy header",
                "Dummy text which represents the body of the message telling you something important",
                ActionResultType.Info)
        { }
    }
}
