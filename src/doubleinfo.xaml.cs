/*
 * Code-behind for a form that edits project and test details, binding each control two-way to a
 * property of App.GIETDataManage.CProjectMessage or App.GIETDataManage.CDoubleTestMessage. Most
 * bindings push every keystroke to the source. T1, T2, SectionValue and Radio use an explicit
 * trigger, so their values reach the data only when Return is pressed in the focused box and
 * OnKeyDown calls the matching Update method. Each Update method parses the text, clamps it to
 * 0..9999, falls back to the stored value on unparsable text, rewrites the box and pushes the
 * result. Choosing a Section item sets the section factor from the item's text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace OBDATEC
{
    /// <summary>
    /// DoubleInfo.xaml 的交互逻辑
    /// </summary>
    public partial class DoubleInfo : UserControlBase
    {
        /// <summary>
        /// InitBinding must run after InitializeComponent because it needs the named controls. The
        /// converter fields are set by their initializers before the constructor body runs, so they
        /// are ready when the bindings are built.
        /// </summary>
        public DoubleInfo()
        {
            InitializeComponent();
            InitBinding();
        }

        /// <summary>
        /// Each binding captures the current CProjectMessage or CDoubleTestMessage instance as its
        /// Source. If App.GIETDataManage later replaces either object, these bindings keep pointing
        /// at the old one.
        /// </summary>
        private void InitBinding()
        {
            /*主项目相关控件数据绑定*/
            Binding b_StrprojName = new Binding("StrProName")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ProName.SetBinding(TextBox.TextProperty, b_StrprojName);
            Binding b_strprojSection = new Binding("ItemName")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ItemName.SetBinding(TextBox.TextProperty, b_strprojSection);

            Binding b_StrBuilder = new Binding("Builder")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ConstructionUnit.SetBinding(TextBox.TextProperty, b_StrBuilder);

            Binding b_strCheckCompany = new Binding("CheckCompany")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            TextUnit.SetBinding(TextBox.TextProperty, b_strCheckCompany);
            Binding b_CheckBase = new Binding("CheckBase")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // The stored value is the combo box's selected index, not the item text; the same
            // holds for equepment and Grade.
            checkBase.SetBinding(ComboBox.SelectedIndexProperty, b_CheckBase);
            Binding b_InstrumentType = new Binding("InstrumentType")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            equepment.SetBinding(ComboBox.SelectedIndexProperty, b_InstrumentType);

            // DatePicker.SelectedDate is a nullable DateTime, so the value goes through
            // testDataConverter in both directions.
            Binding b_BuildDay = new Binding("BuildDay")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = testDataConverter
            };
            BuildTime.SetBinding(DatePicker.SelectedDateProperty, b_BuildDay);

            Binding b_CheckDay = new Binding("CheckDay")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = testDataConverter
            };
            testDay.SetBinding(DatePicker.SelectedDateProperty, b_CheckDay);

            Binding b_StrStructID = new Binding("StrStructID")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            structureNo.SetBinding(TextBox.TextProperty, b_StrStructID);

            Binding b_StrTestAreaID = new Binding("StrTestAreaID")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            checkRangeNo.SetBinding(TextBox.TextProperty, b_StrTestAreaID);

            Binding b_StrTestDotID = new Binding("StrTestDotID")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            SpeedNo.SetBinding(TextBox.TextProperty, b_StrTestDotID);

            // Distance has no converter and updates on every keystroke, so WPF's default int
            // conversion runs per key. Text it cannot convert leaves I32DeltaL unchanged until
            // Return normalizes the box.
            Binding b_I32DeltaL = new Binding("I32DeltaL")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Distance.SetBinding(TextBox.TextProperty, b_I32DeltaL);

            // Explicit trigger: edits stay in the box until UpdateT1 calls UpdateSource, so
            // half-typed values such as "1." never reach FT1.
            Binding b_FT1 = new Binding("FT1")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter
            };
            T1.SetBinding(TextBox.TextProperty, b_FT1);

            Binding b_FT2 = new Binding("FT2")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter
            };
            T2.SetBinding(TextBox.TextProperty, b_FT2);

            Binding b_FSectionFactor = new Binding("FSectionFactor")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter
            };
            SectionValue.SetBinding(TextBox.TextProperty, b_FSectionFactor);

            Binding b_I32ConcreteStrength = new Binding("I32ConcreteStrength")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Grade.SetBinding(ComboBox.SelectedIndexProperty, b_I32ConcreteStrength);

            Binding b_FPoissonRatio = new Binding("FPoissonRatio")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter
            };
            Radio.SetBinding(TextBox.TextProperty, b_FPoissonRatio);

            // Unlike Distance, Speed converts through int32ToStringConverter, while still updating
            // on each keystroke.
            Binding b_I32SurSpeed = new Binding("I32SurSpeed")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = int32ToStringConverter
            };
            Speed.SetBinding(TextBox.TextProperty, b_I32SurSpeed);

            Binding b_StrMeMo = new Binding("StrMeMo")
            {
                Source = App.GIETDataManage.CDoubleTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            note.SetBinding(TextBox.TextProperty, b_StrMeMo);
        }

        private TestDataConverter testDataConverter = new TestDataConverter();
        private FloatToStringConverter floatToStringConverter = new FloatToStringConverter();
        private Int32ToStringConverter int32ToStringConverter = new Int32ToStringConverter();
        /// <summary>
        /// base.OnKeyDown runs first. On Return each focus check is independent, but only one text
        /// box can hold focus, so at most one Update method runs. Keys other than Return do nothing
        /// here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Return)
            {
                if (Distance.IsFocused)
                {
                    UpdateDistance();
                }
                if (T1.IsFocused)
                {
                    UpdateT1();
                }
                if (T2.IsFocused)
                {
                    UpdateT2();
                }
                if (SectionValue.IsFocused)
                {
                    UpdateSectionValue();
                }
                if (Radio.IsFocused)
                {
                    UpdateRadio();
                }
                if (Speed.IsFocused)
                {
                    UpdateSpeed();
                }
            }
        }

        /// <summary>
        /// 更新测距
        /// </summary>
        private void UpdateDistance()
        {
            // Parses as an integer, so text with a decimal point such as "12.5" raises
            // FormatException and restores the stored I32DeltaL. Out-of-range input is clamped:
            // "12345" becomes 9999 and "-5" becomes 0.
            int newvalue = 0;
            try
            {
                // Convert.ToInt32 returns 0 for a null string.
                newvalue = Convert.ToInt32(Distance.Text);
                if (newvalue < 0)
                    newvalue = 0;
                if (newvalue > 9999)
                    newvalue = 9999;
            }
            catch (FormatException)
            {
                // Restores the current source value, so the bad text is discarded when the box is
                // rewritten below.
                newvalue = App.GIETDataManage.CDoubleTestMessage.I32DeltaL;
            }
            catch (OverflowException)
            {
                // Beyond Int32 range: clamped by its sign like any other value.
                newvalue = Convert.ToDouble(Distance.Text) < 0 ? 0 : 9999;
            }

            // Rewriting Text shows the clamped value. UpdateSource then pushes it even though this
            // binding already updates per keystroke, so the source ends with the clamped number.
            Distance.Text = newvalue.ToString();
            Distance.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
        /// <summary>
        /// 更新T1
        /// </summary>
        private void UpdateT1()
        {
            float newvalue = 0;
            try
            {
                // Convert.ToSingle uses the current culture, so the decimal separator follows
                // system settings. For example, "-3" becomes 0.00 and "12000" becomes 9999.00
                // after formatting.
                newvalue = Convert.ToSingle(T1.Text);
                if (newvalue < 0.00f)
                    newvalue = 0.00f;
                if (newvalue > 9999)
                    newvalue = 9999;
            }
            catch (FormatException)
            {
                // Unparsable text reverts to the stored FT1, which is then reformatted with two
                // decimals.
                newvalue = App.GIETDataManage.CDoubleTestMessage.FT1;
            }

            T1.Text = newvalue.ToString("f2");
            // This is the only place T1's explicit binding pushes to FT1, passing through
            // floatToStringConverter.
            T1.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
        /// <summary>
        /// 更新T2
        /// </summary>
        private void UpdateT2()
        {
            float newvalue = 0;
            try
            {
                newvalue = Convert.ToSingle(T2.Text);
                // Compares against the double 0.00; the outcome matches the float check in
                // UpdateT1.
                if (newvalue < 0.00)
                    newvalue = 0.00f;
                if (newvalue > 9999)
                    newvalue = 9999;
            }
            catch (FormatException)
            {
                newvalue = App.GIETDataManage.CDoubleTestMessage.FT2;
            }

            T2.Text = newvalue.ToString("f2");
            T2.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
        /// <summary>
        /// 更新截面打折系数
        /// </summary>
        private void UpdateSectionValue()
        {
            float newvalue = 0;
            try
            {
                newvalue = Convert.ToSingle(SectionValue.Text);
                if (newvalue < 0)
                    newvalue = 0;
                if (newvalue > 9999)
                    newvalue = 9999;
            }
            catch (FormatException)
            {
                // Falls back to FSectionFactor, which SectionChanged may have set from the combo
                // box.
                newvalue = App.GIETDataManage.CDoubleTestMessage.FSectionFactor;
            }

            SectionValue.Text = newvalue.ToString("f2");
            SectionValue.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
        /// <summary>
        /// 更新泊松比
        /// </summary>
        private void UpdateRadio()
        {
            // The text is parsed as a float and clamped to 0..9999, then shown with two decimals,
            // for example "0.2" becomes "0.20".
            float newvalue = 0;
            try
            {
                newvalue = Convert.ToSingle(Radio.Text);
                if (newvalue < 0)
                    newvalue = 0;
                if (newvalue > 9999)
                    newvalue = 9999;
            }
            catch (FormatException)
            {
                // Unparsable text restores the stored FPoissonRatio.
                newvalue = App.GIETDataManage.CDoubleTestMessage.FPoissonRatio;
            }

            Radio.Text = newvalue.ToString("f2");
            Radio.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
        /// <summary>
        /// 更新声速
        /// </summary>
        private void UpdateSpeed()
        {
            int newvalue = 0;
            try
            {
                // Same integer rules as UpdateDistance, applied to I32SurSpeed: "abc" restores the
                // stored speed, and "99999999999" overflows Int32 and becomes 9999.
                newvalue = Convert.ToInt32(Speed.Text);
                if (newvalue < 0)
                    newvalue = 0;
                if (newvalue > 9999)
                    newvalue = 9999;
            }
            catch (FormatException)
            {
                newvalue = App.GIETDataManage.CDoubleTestMessage.I32SurSpeed;
            }
            catch (OverflowException)
            {
                newvalue = Convert.ToDouble(Speed.Text) < 0 ? 0 : 9999;
            }

            Speed.Text = newvalue.ToString();
            Speed.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        #region--检验textbox是否输入数值
        /// <summary>
        /// 输入判断(输入只能为0-9)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputInt(object sender, TextCompositionEventArgs e)
        {
            // Cancels any typed text containing a character other than 0-9, so minus signs and
            // decimal points are refused. Setting Handled stops the input before it reaches the
            // box.
            Regex re = new Regex("[^0-9]+");
            e.Handled = re.IsMatch(e.Text);
        }
        #endregion

        private void SectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Section.SelectedItem must be non-null, and its text must contain "(" followed by
            // ")". With no parentheses both indexes are -1, so Substring receives length -1 and
            // throws ArgumentOutOfRangeException.
            string strType = Section.SelectedItem.ToString();
            
            int startdex = strType.IndexOf("(");
            int enddex = strType.IndexOf(")");

            // Takes the text between the first pair of parentheses: "A (0.85)" gives "0.85" and a
            // factor of 0.85.
            strType = strType.Substring(startdex + 1, enddex - startdex -1);

            // Writes to the source directly, without the 0..9999 clamp that UpdateSectionValue
            // applies. Convert.ToSingle throws FormatException if the enclosed text is not a
            // number.
            App.GIETDataManage.CDoubleTestMessage.FSectionFactor = Convert.ToSingle(strType);
        }

        private void Distance_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
