// Stand-in for Microsoft.WindowsAPICodePack.Taskbar, which no registry here serves: a plain stand-in
// for the Windows taskbar that keeps the last progress state and value it was given.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState { Indeterminate, Normal, Paused }

    public class TaskbarManager
    {
        static readonly TaskbarManager instance = new TaskbarManager();
        TaskbarProgressBarState enmState;
        int intValue;
        int intMaximum;

        public static bool IsPlatformSupported { get { return true; } }
        public static TaskbarManager Instance { get { return instance; } }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            enmState = state;
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            intValue = currentValue;
            intMaximum = maximumValue;
        }
    }
}
