// Stand-in for AvalonDock (Xceed.Wpf.AvalonDock), which no registry here serves. Each layout element
// only shows the content that the XAML puts in it; a LayoutPanel shares its space evenly between its
// children. There is no docking, floating, hiding or layout saving, so the events are declared for
// the XAML to attach to and are never raised.
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]

#pragma warning disable 67

namespace Xceed.Wpf.AvalonDock
{
    public class DockingManager : ContentControl
    {
    }
}

namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutRoot : ContentControl
    {
    }

    public class LayoutPanel : UniformGrid
    {
        private Orientation _orientation;

        public LayoutPanel()
        {
            Orientation = Orientation.Horizontal;
        }

        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                Rows = value == Orientation.Horizontal ? 1 : 0;
                Columns = value == Orientation.Horizontal ? 0 : 1;
            }
        }
    }

    public class LayoutAnchorablePaneGroup : ContentControl
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class LayoutAnchorablePane : ContentControl
    {
    }

    public class LayoutAnchorable : ContentControl
    {
        public event EventHandler<CancelEventArgs> Hiding;
    }

    public class LayoutDocumentPaneGroup : ContentControl
    {
    }

    public class LayoutDocumentPane : ContentControl
    {
        public event EventHandler ChildrenCollectionChanged;
    }

    public class LayoutDocument : ContentControl
    {
        public event EventHandler IsSelectedChanged;
    }
}
