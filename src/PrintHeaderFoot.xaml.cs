/*
 * Lets the user edit header or footer print settings, and keeps those settings in one shared
 * object that reports its changes. PrintHeaderFoot serves as either the header or the footer
 * editor. IsHead, read when the control loads, chooses which half of App.PrintPageInfo its check
 * box, height box, two combo boxes and content box bind to. Its spin buttons step the matching
 * height by one. PrintPageInfo stores margin, page-number, header and footer values and derives
 * the printable area in pixels from fixed millimetre page sizes. Copy lets a caller restore a
 * snapshot into the same instance the controls are bound to.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using Xceed.Wpf.Toolkit;


namespace OBDATEC
{
    /// <summary>
    /// PrintHeaderFoot.xaml 的交互逻辑
    /// </summary>
    public partial class PrintHeaderFoot : UserControl
    {
        //是否是页眉
        public static readonly DependencyProperty IsHeadProperty = DependencyProperty.Register("IsHead", typeof(bool),typeof(PrintHeaderFoot), new UIPropertyMetadata(true));
        public bool IsHead
        {
            get { return (bool)GetValue(IsHeadProperty); }
            set { SetValue(IsHeadProperty, value); }
        }

        public PrintHeaderFoot()
        {
            InitializeComponent();
       
        }

        /// <summary>
        /// Changes the header or footer height on the shared settings object, whose PropertyChanged
        /// refreshes the bound height box. Decrease applies only when the value is at least 1, so
        /// it stops at 0: 1 becomes 0, then 0 stays 0. Increase has no upper bound here.
        /// </summary>
        private void btnsH_Spin(object sender, SpinEventArgs e)
        {
            if (e.Direction == SpinDirection.Decrease)
            {
                if (IsHead)
                {
                    if (App.PrintPageInfo.HeadHeight >= 1)
                        App.PrintPageInfo.HeadHeight -= 1;
                }
                else
                {
                    if (App.PrintPageInfo.FootHeight >= 1)
                        App.PrintPageInfo.FootHeight -= 1;
                }
              
            }
            else
            {
                if (IsHead)
                {
                    App.PrintPageInfo.HeadHeight += 1;
                } else {
                    App.PrintPageInfo.FootHeight += 1;
                }
            }

        }

        /// <summary>
        /// The bindings are built in code because the property path depends on IsHead, so IsHead
        /// must be set before the control loads. Changing it afterwards neither rebinds nor
        /// relabels the control. All five bindings use App.PrintPageInfo as their source, so a
        /// header instance and a footer instance edit different properties of one object. If Loaded
        /// fires again, SetBinding replaces the earlier binding on each target.
        /// </summary>
        private void StackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            Binding bindingCheck = new Binding { Source = App.PrintPageInfo };
            Binding bindingHeight = new Binding { Source = App.PrintPageInfo };
            Binding bindingPos = new Binding { Source = App.PrintPageInfo };
            Binding bindingFont = new Binding { Source = App.PrintPageInfo };
            Binding bindingContent = new Binding { Source = App.PrintPageInfo };
            // Sets the group box, check box and label captions in the same branch as the paths, so
            // the shown text and the bound data always refer to the same half.
            if (IsHead)
            {
                this.group.Header = "页眉";
                this.check1.Content = "打印页眉";
                this.labelContent.Content = "页眉内容";

                bindingCheck.Path = new PropertyPath("IsCheckHead");
                bindingHeight.Path = new PropertyPath("HeadHeight");
                bindingPos.Path = new PropertyPath("HeadPosIndex");
                bindingFont.Path = new PropertyPath("HeadFontIndex");
                bindingContent.Path = new PropertyPath("HeadContent");
            }
            else
            {
                this.group.Header = "页脚";
                this.check1.Content = "打印页脚";
                this.labelContent.Content = "页脚内容";

                bindingCheck.Path = new PropertyPath("IsCheckFoot");
                bindingHeight.Path = new PropertyPath("FootHeight");
                bindingPos.Path = new PropertyPath("FootPosIndex");
                bindingFont.Path = new PropertyPath("FootFontIndex");
                bindingContent.Path = new PropertyPath("FootContent");
            }
            // No Mode is set, so each binding takes its target's default. IsChecked, Text and
            // SelectedIndex all bind two-way by default, so user edits write back into
            // App.PrintPageInfo. Text that does not convert to the integer height leaves the
            // source value unchanged.
            this.check1.SetBinding(CheckBox.IsCheckedProperty, bindingCheck);
            this.txtHeight.SetBinding(TextBox.TextProperty, bindingHeight);
            this.cmbBoxPos.SetBinding(ComboBox.SelectedIndexProperty, bindingPos);
            this.cmbBoxFontName.SetBinding(ComboBox.SelectedIndexProperty, bindingFont);
            this.txtContent.SetBinding(TextBox.TextProperty, bindingContent);
        }
    }

    /// <summary>
    /// Margins are subtracted directly from the millimetre page sizes, so they act as millimetres.
    /// Change notification lets WPF bindings refresh when a setter alters a value.
    /// </summary>
    public class PrintPageInfo :INotifyPropertyChanged{
        #region data

		private bool   _isPrintNumber;
		private int    _numberPosIndex;
		private int    _startPageNum;
		private int   _pageNumType;
		/// <summary>
		/// Starts at 1 while StartPageNum starts at 0, so a new instance already meets the
		/// StartPageNum ≤ PageTotal order that the settings window's spin handlers keep.
		/// </summary>
		private int    _pageTotal = 1;
		private int   _pageNumHeight = 12;

		private bool   _isCheckHead;
		private int   _headHeight = 12;
		private int    _headPosIndex;
		private int    _headFontIndex;
		private string _headContent = "";

		private bool   _isCheckFoot;
		private int   _footHeight = 12;
		private int    _footPosIndex;
		private int    _footFontIndex;
		private string _footContent = "";
		
		private int   _leftMargin = 31;
		private int   _topMargin = 20;
		private int   _rightMargin = 31;
		private int  _bottomMargin = 25;
        private int  _gutter ;
        private int _gutterpos;
		#endregion

		#region functions
        public PrintPageInfo()
        {

        }

        /// <summary>
        /// Builds an independent snapshot from another instance's values. Event subscribers are not
        /// carried over, so changes to either object never notify bindings on the other. Strings
        /// are shared references, which is harmless because they are immutable.
        /// </summary>
        public PrintPageInfo(PrintPageInfo others)
        {
            _isPrintNumber = others.IsPrintNumber;
            _numberPosIndex = others.NumberPosIndex;
            _startPageNum = others.StartPageNum;
            _pageNumType = others.PageNumType;
            _pageTotal = others.PageTotal;
            _pageNumHeight = others.PageNumHeight;

            _isCheckHead = others.IsCheckHead;
            _headHeight = others.HeadHeight;
            _headPosIndex = others.HeadPosIndex;
            _headFontIndex = others.HeadFontIndex;
            _headContent = others.HeadContent;

            _isCheckFoot = others.IsCheckFoot;
            _footHeight = others.FootHeight;
            _footPosIndex = others.FootPosIndex;
            _footFontIndex = others.FootFontIndex;
            _footContent = others.FootContent;

            _topMargin = others.TopMargin;
            _leftMargin = others.LeftMargin;
            _bottomMargin = others.BottomMargin;
            _rightMargin = others.RightMargin;

            _gutter = others.Gutter;
            _gutterpos = others.GutterPos;

        }

        /// <summary>
        /// Overwrites this instance in place, so bindings that point at it keep the same source
        /// object, then tells them that every property may have changed.
        /// </summary>
        public void Copy(PrintPageInfo others)
        {
            _isPrintNumber = others.IsPrintNumber;
            _numberPosIndex = others.NumberPosIndex;
            _startPageNum = others.StartPageNum;
            _pageNumType = others.PageNumType;
            _pageTotal = others.PageTotal;
            _pageNumHeight = others.PageNumHeight;

            _isCheckHead = others.IsCheckHead;
            _headHeight = others.HeadHeight;
            _headPosIndex = others.HeadPosIndex;
            _headFontIndex = others.HeadFontIndex;
            _headContent = others.HeadContent;

            _isCheckFoot = others._isCheckFoot;
            _footHeight = others.FootHeight;
            _footPosIndex = others.FootPosIndex;
            _footFontIndex = others.FootFontIndex;
            _footContent = others.FootContent;

            _topMargin = others.TopMargin;
            _leftMargin = others.LeftMargin;
            _bottomMargin = others.BottomMargin;
            _rightMargin = others.RightMargin;

            _gutter = others.Gutter;
            _gutterpos = others.GutterPos;
            // The fields above are written directly, so no per-property events fire. This single
            // empty-name event is the only notification, and without it bound controls would keep
            // showing the old values.
            OnPropertyChanged(string.Empty);
        }     
		#endregion

		#region properties

		/// <summary>
		/// Every setter here assigns and raises PropertyChanged with its own name only when the
		/// value differs. Assigning an equal value, including an equal string, fires nothing. The
		/// names passed must match the property names exactly, or bindings will not refresh.
		/// </summary>
		public bool IsPrintNumber{
			get { return _isPrintNumber; } 
			set{ if(_isPrintNumber != value){_isPrintNumber = value;OnPropertyChanged("IsPrintNumber");}}
		}
		public int NumberPosIndex{
			get { return _numberPosIndex; } 
			set{ if(_numberPosIndex != value){_numberPosIndex = value;OnPropertyChanged("NumberPosIndex");}}
		}
		public int StartPageNum{
			get { return _startPageNum; } 
			set{ if(_startPageNum != value){_startPageNum = value;OnPropertyChanged("StartPageNum");}}
		}
		public int PageNumType{
			get { return _pageNumType; } 
			set{ if(_pageNumType != value){_pageNumType = value;OnPropertyChanged("PageNumType");}}
		}
		public int PageTotal{
			get { return _pageTotal; } 
			set{ if(_pageTotal != value){_pageTotal = value;OnPropertyChanged("PageTotal");}}
		}
		public int PageNumHeight{
			get { return _pageNumHeight; } 
			set{ if(_pageNumHeight != value){_pageNumHeight = value;OnPropertyChanged("PageNumHeight");}}
		}

		public bool IsCheckHead{
			get { return _isCheckHead; } 
			set{ if(_isCheckHead != value){_isCheckHead = value;OnPropertyChanged("IsCheckHead");}}
		}
		public int HeadHeight{
			get { return _headHeight; } 
			set{ if(_headHeight != value){_headHeight = value;OnPropertyChanged("HeadHeight");}}
		}
		public int HeadPosIndex{
			get { return _headPosIndex; } 
			set{ if(_headPosIndex != value){_headPosIndex = value;OnPropertyChanged("HeadPosIndex");}}
		}
		public int HeadFontIndex{
			get { return _headFontIndex; } 
			set{ if(_headFontIndex != value){_headFontIndex = value;OnPropertyChanged("HeadFontIndex");}}
		}
		public string HeadContent{
			get { return _headContent; } 
			set{ if(_headContent != value){_headContent = value;OnPropertyChanged("HeadContent");}}
		}

		public bool IsCheckFoot{
			get { return _isCheckFoot; } 
			set{ if(_isCheckFoot != value){_isCheckFoot = value;OnPropertyChanged("IsCheckFoot");}}
		}
		public int FootHeight{
			get { return _footHeight; } 
			set{ if(_footHeight != value){_footHeight = value;OnPropertyChanged("FootHeight");}}
		}
		public int FootPosIndex{
			get { return _footPosIndex; } 
			set{ if(_footPosIndex != value){_footPosIndex = value;OnPropertyChanged("FootPosIndex");}}
		}
		public int FootFontIndex{
			get { return _footFontIndex; } 
			set{ if(_footFontIndex != value){_footFontIndex = value;OnPropertyChanged("FootFontIndex");}}
		}
		public string FootContent{
			get { return _footContent; } 
			set{ if(_footContent != value){_footContent = value;OnPropertyChanged("FootContent");}}
		}
		
		public int LeftMargin{
			get { return _leftMargin; } 
			set{ if(_leftMargin != value){_leftMargin = value;OnPropertyChanged("LeftMargin");}}
		}
		public int TopMargin{
			get { return _topMargin; } 
			set{ if(_topMargin != value){_topMargin = value;OnPropertyChanged("TopMargin");}}
		}
		public int RightMargin{
			get { return _rightMargin; } 
			set{ if(_rightMargin != value){_rightMargin = value;OnPropertyChanged("RightMargin");}}
		}
		public int BottomMargin{
			get { return _bottomMargin; } 
			set{ if(_bottomMargin != value){_bottomMargin = value;OnPropertyChanged("BottomMargin");}}
		}
        public int Gutter{
			get { return _gutter; } 
			set{ if(_gutter != value){_gutter = value;OnPropertyChanged("Gutter");}}
		}
        public int GutterPos{
			get { return _gutterpos; } 
			set{ if(_gutterpos != value){_gutterpos = value;OnPropertyChanged("GutterPos");}}
		}

		/// <summary>
		/// This is a public field, not a property, so it cannot serve as a WPF binding path. Each
		/// instance gets its own array from the initializer, and neither constructor copies it.
		/// </summary>
		public string[] FontFamilyNames = { "宋体", "黑体", "隶书", "仿宋_GB2312", "楷书_GB2312" };
		#endregion

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The null check covers the case where no binding or handler has subscribed yet.
		/// </summary>
		private void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
        /// <summary>
        /// 打印纸张规格
        /// </summary>
        public String sPageSize
        {
            // This value, and PageWidth and PageHeight below, are constants that no setting
            // changes.
            get { return "A4"; }
        }
        
        /// <summary>
        /// 纸张宽度-毫米
        /// </summary>
        public int PageWidth
        {
            get
            {
                return 210;
            }
        }

        /// <summary>
        /// 纸张高度-毫米
        /// </summary>
        public int PageHeight
        {
            get
            {
                return 297;
            }
        }

        /// <summary>
        ///行高-毫米
        /// </summary>
        public double LineHeight
        {
            get { return 6; }
        }
        /// <summary>
        /// 实际宽度-PX
        /// </summary>
        public int UsedPageWidth
        {
            get
            {
                // Converts the width between the side margins from millimetres to pixels at 96 per
                // inch. Adding 0.5 before the int cast rounds to nearest for non-negative values.
                // With the defaults: 210 − 31 − 31 = 148 mm, 148 / 25.4 × 96 ≈ 559.37, plus 0.5
                // gives 559.87, cast to 559.
                return (int)((PageWidth - LeftMargin - RightMargin) / 25.4 * 96 + 0.5);
            }
        }
        /// <summary>
        /// 实际高度-PX
        /// </summary>
        public int UsedPageHeight
        {
            get
            {
                // Uses the same conversion for the height between the top and bottom margins,
                // taking off 24 pixels when page numbers are printed. With the defaults: 297 − 20
                // − 25 = 252 mm ≈ 952.44 px, which gives 952, or 928 with page numbers (928.44 +
                // 0.5, cast).
                int used_pageheight = PageHeight-TopMargin-BottomMargin;
				if(_isPrintNumber){
					used_pageheight = (int)(used_pageheight /25.4 * 96 - 24 + 0.5);
				}else{
					used_pageheight = (int)(used_pageheight /25.4 * 96 + 0.5);
				}
                return used_pageheight;
            }
        }

        /// <summary>
        /// HeaderToTop, FooterToBottom and MaxCharCountPerLine return constants that do not follow
        /// HeadHeight, FootHeight or the margins.
        /// </summary>
        public int HeaderToTop
        {
            get
            {
                return 57;
            }
        }

        public int FooterToBottom
        {
            get
            {
                return 66;
            }
        }

        public int MaxCharCountPerLine
        {
            get {
                return 30;
            }
        }
    }
}
