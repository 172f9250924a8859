// Stand-in for the maker's shared tool window library (Telririo.Shared.UI.ViewModel, Telririo.Shared.Progress): the
// view model of a tool that works on input files, and its protocol.
using System.Collections.Generic;
using System.Windows.Input;
using Telririo.Common.Logging;

namespace Telririo.Shared.Progress
{
    public static class WaitForm
    {
        public enum WaitReason
        {
            Working,
            Migrating
        }
    }
}

namespace Telririo.Shared.UI.ViewModel
{
    /// <summary>
    /// The protocol of a run: info and error lines, each also logged.
    /// </summary>
    public class CompositeFeedback
    {
        private readonly ILogService _log = new LogService(nameof(CompositeFeedback));

        public List<string> Lines { get; } = new List<string>();
        public List<string> Errors { get; } = new List<string>();

        public void AddInfo(string info)
        {
            Lines.Add(info);
            _log.Info(info);
        }

        public void AddError(string error)
        {
            Lines.Add(error);
            Errors.Add(error);
            _log.Error(error);
        }

        public void Clear()
        {
            Lines.Clear();
            Errors.Clear();
        }
    }

    /// <summary>
    /// A tool's settings for its window and its run: precondition, action, postcondition.
    /// </summary>
    public abstract class ToolsViewModel
    {
        public List<string> InputFilePathes { get; } = new List<string>();
        public CompositeFeedback CompositeFeedback { get; } = new CompositeFeedback();
        public bool EnableFolderInput { get; set; }
        public string WorkAction { get; set; }
        public Progress.WaitForm.WaitReason WaitscreenReason { get; set; }
        public string ToolDescription { get; set; }
        public string InputFileExtension { get; set; }
        public bool InputFilesAllowMultiSelect { get; set; }
        public ICommand ActionCommand { get; set; }

        protected virtual void CheckPrecondition()
        {
        }

        protected virtual void CheckPostcondition()
        {
        }

        /// <summary>
        /// Runs the tool on InputFilePathes; the protocol starts empty.
        /// </summary>
        public void Run()
        {
            CompositeFeedback.Clear();
            CheckPrecondition();
            ActionCommand?.Execute(null);
            CheckPostcondition();
        }
    }
}
