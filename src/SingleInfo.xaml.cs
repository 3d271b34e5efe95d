/*
 * Edits one test record on screen. Project fields bind two-way to
 * App.GIETDataManage.CProjectMessage, and test fields bind to CSingleTestMessage. Names, IDs,
 * notes, combo boxes and date pickers write back on every change. The five numeric boxes
 * (thickness, section factor, Poisson ratio, analysis frequency and surface speed) use Explicit
 * triggers. When Return is pressed in one of them, OnKeyDown calls its Update method, which parses
 * the text, clamps or restores it, rewrites the box and pushes the binding. SectionChanged and
 * InputInt handle selection and typed-character filtering separately.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace OBDATEC
{
    /// <summary>
    /// 单桩信息界面
    /// </summary>
    public partial class SingleInfo : UserControlBase
    {
        /// <summary>
        /// 日期转换
        /// </summary>
        private TestDataConverter testDataConverter;

        /// <summary>
        /// 浮点数转字符串转换
        /// </summary>
        private FloatToStringConverter floatToStringConverter;

        /// <summary>
        /// 整形转字符串转换
        /// </summary>
        private Int32ToStringConverter int32ToStringConverter;

        /// <summary>
        /// 单桩信息构造函数
        /// </summary>
        public SingleInfo()
        {
            InitializeComponent();

            // InitBinding puts these converter fields into its Binding objects, so they must exist
            // before it runs. A field that is still null at that point would leave its bindings
            // with no converter.
            testDataConverter = new TestDataConverter();
            floatToStringConverter = new FloatToStringConverter();
            int32ToStringConverter = new Int32ToStringConverter();

            // Each binding captures the CProjectMessage or CSingleTestMessage object that exists
            // now. If App.GIETDataManage later swaps in new objects, this control keeps editing
            // the old ones.
            InitBinding();
        }

        /// <summary>
        /// 初始化界面绑定
        /// </summary>
        private void InitBinding()
        {
            #region 文本框绑定

            // PropertyChanged pushes each keystroke into the source. Values that code sets on the
            // source reach the box only if the source raises change notification.
            Binding bindingStrProName = new Binding("StrProName")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ProName.SetBinding(TextBox.TextProperty, bindingStrProName);

            Binding bindingItemName = new Binding("ItemName")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ItemName.SetBinding(TextBox.TextProperty, bindingItemName);

            Binding bindingBuilder = new Binding("Builder")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ConstructionUnit.SetBinding(TextBox.TextProperty, bindingBuilder);

			Binding bindingCheckCompany = new Binding("CheckCompany")
			{
				Source = App.GIETDataManage.CProjectMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			TextUnit.SetBinding(TextBox.TextProperty,bindingCheckCompany);

			Binding bindingCheckBase = new Binding("CheckBase")
			{
				Source = App.GIETDataManage.CProjectMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			// The binding stores SelectedIndex, so CheckBase holds the item's position in the
			// combo list, not its text. Reordering the combo items changes what the stored values
			// mean.
			checkBase.SetBinding(ComboBox.SelectedIndexProperty, bindingCheckBase);

            Binding bindingInstrumentType = new Binding("InstrumentType")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // Uses the same index-based storage as CheckBase, so the first instrument item is
            // stored as 0.
            equepment.SetBinding(ComboBox.SelectedIndexProperty, bindingInstrumentType);

			// The DatePicker works with a nullable DateTime, and testDataConverter translates
			// between that and the stored BuildDay in both directions.
			Binding bindingBuildDay = new Binding("BuildDay")
			{
				Source = App.GIETDataManage.CProjectMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = testDataConverter,
			};
            BuildTime.SetBinding(DatePicker.SelectedDateProperty, bindingBuildDay);

			Binding bindingCheckDay = new Binding("CheckDay")
			{
				Source = App.GIETDataManage.CProjectMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = testDataConverter,
			};
            testDay.SetBinding(DatePicker.SelectedDateProperty, bindingCheckDay);

            Binding bindingStructID = new Binding("StrStructID")
            {
                Source = App.GIETDataManage.CSingleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            structureNo.SetBinding(TextBox.TextProperty, bindingStructID);

            Binding bindingTestAreaID = new Binding("StrTestAreaID")
            {
                Source = App.GIETDataManage.CSingleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            checkRangeNo.SetBinding(TextBox.TextProperty, bindingTestAreaID);

            Binding bindingTestDotID = new Binding("StrTestDotID")
            {
                Source = App.GIETDataManage.CSingleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            speedNo.SetBinding(TextBox.TextProperty, bindingTestDotID);

			// With an Explicit trigger, typing only changes the box. The stored I32TestAreaThick
			// changes only when UpdateThickness calls UpdateSource after Return, and leaving the
			// box without pressing Return writes nothing.
			Binding bindingTestAreaThick = new Binding("I32TestAreaThick")
			{
				Source = App.GIETDataManage.CSingleTestMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = int32ToStringConverter,
			};
            Thikneess.SetBinding(TextBox.TextProperty, bindingTestAreaThick);

			// SectionChanged also writes FSectionFactor directly, bypassing this binding, so the
			// box shows that value only through source change notification.
			Binding bindingSectionFactor = new Binding("FSectionFactor")
			{
				Source = App.GIETDataManage.CSingleTestMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter,
			};
            SectionValue.SetBinding(TextBox.TextProperty, bindingSectionFactor);

            Binding bindingConcreteStrength = new Binding("I32ConcreteStrength")
            {
                Source = App.GIETDataManage.CSingleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };
            // I32ConcreteStrength receives the selected index, not a strength figure; for example,
            // choosing the third grade stores 2.
            Grade.SetBinding(ComboBox.SelectedIndexProperty, bindingConcreteStrength);

			Binding bindingPoissonRatio = new Binding("FPoissonRatio")
			{
				Source = App.GIETDataManage.CSingleTestMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter,
			};
            // This binding is Explicit like the thickness box, and Return in this box runs
            // UpdateRadio.
            Radio.SetBinding(TextBox.TextProperty, bindingPoissonRatio);

			Binding bindingAnalyseFrequency = new Binding("FAnalyseFrequency")
			{
				Source = App.GIETDataManage.CSingleTestMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter,
			};
            // This binding is Explicit, and UpdateFrequence normalises the text before it is
            // pushed through floatToStringConverter.
            Frequence.SetBinding(TextBox.TextProperty, bindingAnalyseFrequency);

			Binding bindingSurSpeed = new Binding("I32SurSpeed")
			{
				Source = App.GIETDataManage.CSingleTestMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = int32ToStringConverter,
			};
            // This binding is Explicit, and UpdateSpeed clamps the text before it is pushed.
            Speed.SetBinding(TextBox.TextProperty, bindingSurSpeed);

			Binding bindingNote = new Binding("StrMeMo")
			{
				Source = App.GIETDataManage.CSingleTestMessage,
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			note.SetBinding(TextBox.TextProperty, bindingNote);

            #endregion
        }

        /// <summary>
        /// 重写键盘按下事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, and after that only Return is acted on. The box that
            // holds focus decides which Update method normalises and commits its text. Other keys
            // leave the Explicit bindings unchanged.
            base.OnKeyDown(e);

            if (e.Key == Key.Return)
            {
                if (Thikneess.IsFocused)
                {
                    UpdateThickness();
                }

                if (SectionValue.IsFocused)
                {
                    UpdateSectionValue();
                }

                if (Radio.IsFocused)
                {
                    UpdateRadio();
                }

                if (Frequence.IsFocused)
                {
                    UpdateFrequence();
                }

                if (Speed.IsFocused)
                {
                    UpdateSpeed();
                }
            }
        }

        /// <summary>
        /// 更新厚度
        /// </summary>
        private void UpdateThickness()
        {
            // For example, "12345" becomes 9999 and "-5" becomes 0. Empty text or "abc" restores
            // the stored I32TestAreaThick, and "99999999999" overflows Int32 and also becomes
            // 9999.
            int iData = 0;

            try
            {
                iData = Convert.ToInt32(Thikneess.Text);

                if (iData < 0)
                {
                    iData = 0;
                }

                if (iData > 9999)
                {
                    iData = 9999;
                }
            }
            catch (FormatException)
            {
                iData = App.GIETDataManage.CSingleTestMessage.I32TestAreaThick;
            }
            catch (OverflowException)
            {
                // Beyond Int32 range: clamped by its sign like any other value.
                iData = Convert.ToDouble(Thikneess.Text) < 0 ? 0 : 9999;
            }

            // The normalised text is written back first, so UpdateSource sends it, not what was
            // typed, through int32ToStringConverter.
            Thikneess.Text = iData.ToString();

            var expr = Thikneess.GetBindingExpression(TextBox.TextProperty);
            expr.UpdateSource();
        }

        /// <summary>
        /// 更新剖面系数
        /// </summary>
        private void UpdateSectionValue()
        {
            float fData = 0f;

            try
            {
                // Convert.ToSingle and the "f2" format below both follow the current culture, so
                // input and output use the same decimal separator.
                fData = Convert.ToSingle(SectionValue.Text);
            }
            catch (FormatException)
            {
                // Text that does not parse, including empty text, restores the stored section
                // factor.
                fData = App.GIETDataManage.CSingleTestMessage.FSectionFactor;
            }

            // Rounds to two decimals before pushing, so typing "1.234" stores the value converted
            // from "1.23". No range limit is applied.
            SectionValue.Text = fData.ToString("f2");

            var expr = SectionValue.GetBindingExpression(TextBox.TextProperty);
            expr.UpdateSource();
        }

        /// <summary>
        /// 更新泊松比
        /// </summary>
        private void UpdateRadio()
        {
            float fData = 0f;

            try
            {
                // Parsed as a float, so a ratio such as "0.25" is accepted; text that does not
                // parse restores the stored FPoissonRatio.
                fData = Convert.ToSingle(Radio.Text);
            }
            catch (FormatException)
            {
                fData = App.GIETDataManage.CSingleTestMessage.FPoissonRatio;
            }

            // As with the section factor, "0.167" is shown and pushed as "0.17".
            Radio.Text = fData.ToString("f2");

            var expr = Radio.GetBindingExpression(TextBox.TextProperty);
            expr.UpdateSource();
        }

        /// <summary>
        /// 更新分析频率
        /// </summary>
        private void UpdateFrequence()
        {
            float fData = 0f;

            try
            {
                // The text is parsed as an integer and then held as a float. "50" becomes 50 and
                // is shown with two decimals, while "50.5" fails to parse and restores the stored
                // FAnalyseFrequency.
                fData = Convert.ToInt32(Frequence.Text);
            }
            catch (FormatException)
            {
                fData = App.GIETDataManage.CSingleTestMessage.FAnalyseFrequency;
            }
            catch (OverflowException)
            {
                // A value outside the Int32 range also restores the stored frequency instead of
                // being clamped.
                fData = App.GIETDataManage.CSingleTestMessage.FAnalyseFrequency;
            }

            Frequence.Text = fData.ToString("f2");

            var expr = Frequence.GetBindingExpression(TextBox.TextProperty);
            expr.UpdateSource();
        }

        /// <summary>
        /// 更新表层波速
        /// </summary>
        private void UpdateSpeed()
        {
            // Applies the same 0 to 9999 clamp as UpdateThickness: "10000" becomes 9999 and "-1"
            // becomes 0. Text that does not parse restores the stored I32SurSpeed.
            int iData = 0;

            try
            {
                iData = Convert.ToInt32(Speed.Text);

                if (iData < 0)
                {
                    iData = 0;
                }

                if (iData > 9999)
                {
                    iData = 9999;
                }
            }
            catch (FormatException)
            {
                iData = App.GIETDataManage.CSingleTestMessage.I32SurSpeed;
            }
            catch (OverflowException)
            {
                // When the number is beyond the Int32 range, its sign picks 0 or 9999.
                iData = Convert.ToDouble(Speed.Text) < 0 ? 0 : 9999;
            }

            // The clamped text is written back before UpdateSource, so it is what reaches the
            // source.
            Speed.Text = iData.ToString();

            var expr = Speed.GetBindingExpression(TextBox.TextProperty);
            expr.UpdateSource();
        }

        /// <summary>
        /// 输入整型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputInt(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of non-digit characters, so setting Handled swallows a
            // typed "-" or ".", while "7" passes through. This means negative and decimal values
            // cannot be typed into boxes that use this handler.
            Regex re = new Regex("[^0-9]+");
            
            e.Handled = re.IsMatch(e.Text);
        }

        /// <summary>
        /// 断面修正系数改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the number between the first "(" and the first ")" of the selected item's
            // text. For "A(0.85)", iFirst is 1 and iSecond is 6, so Substring(2, 4) gives "0.85"
            // and the factor becomes 0.85. An item without "(" before ")", or having no selection,
            // makes this throw.
            string strSelSection = Section.SelectedItem.ToString();
            int iFirst = strSelSection.IndexOf("(");
            int iSecond = strSelSection.IndexOf(")");
            strSelSection = strSelSection.Substring(iFirst + 1, iSecond - iFirst - 1);
            // Writes straight to the source, bypassing the Explicit SectionValue binding and the
            // rounding in UpdateSectionValue.
            App.GIETDataManage.CSingleTestMessage.FSectionFactor = Convert.ToSingle(strSelSection);
        }
    }
}
