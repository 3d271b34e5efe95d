/*
 * Holds a prompt string, a progress value and a progress visibility as plain properties that raise
 * no change events.
 */
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
namespace OBDATEC
{
    public class StatusBarInfo
    {
        public string PromptLabel { get; set; }
        public double ValueProgress { get; set; }
        public Visibility VisibleProgress { get; set; }

    }
}
