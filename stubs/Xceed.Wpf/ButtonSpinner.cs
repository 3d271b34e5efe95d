// Stand-in for the Xceed WPF toolkit's ButtonSpinner (Xceed.Wpf.Toolkit), which no registry here
// serves: an up and a down button, each click raising Spin with its direction.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection
    {
        Increase,
        Decrease
    }

    public class SpinEventArgs : EventArgs
    {
        public SpinEventArgs(SpinDirection direction)
        {
            Direction = direction;
        }

        public SpinDirection Direction { get; private set; }
    }

    public class ButtonSpinner : ContentControl
    {
        public event EventHandler<SpinEventArgs> Spin;

        public ButtonSpinner()
        {
            StackPanel panel = new StackPanel();
            panel.Children.Add(CreateButton("▲", SpinDirection.Increase));
            panel.Children.Add(CreateButton("▼", SpinDirection.Decrease));
            // Content set on this stub, for example from XAML, replaces the two buttons. The
            // toolkit's ButtonSpinner draws its buttons from its template beside the content.
            Content = panel;
        }

        private RepeatButton CreateButton(string text, SpinDirection direction)
        {
            RepeatButton button = new RepeatButton { Content = text, FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            button.Click += delegate
            {
                if (Spin != null)
                    Spin(this, new SpinEventArgs(direction));
            };
            return button;
        }
    }
}
