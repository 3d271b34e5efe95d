/*
 * Shows and edits the project details and crack test values held by the shared App.GIETDataManage
 * objects. The constructor builds the XAML tree, then binds each control in code. Text, combo and
 * date fields, the crack identifiers and the memo write back on every change. The numeric crack
 * fields write back only on demand. Pressing Return in the speed, L1, L2 or L3 box runs that box's
 * update method, which parses and clamps the text, shows the clamped number and pushes it into the
 * source. A text input handler, InputInt, rejects typed characters other than digits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace OBDATEC
{
    /// <summary>
    /// CrackInfo.xaml 的交互逻辑
    /// </summary>
    public partial class CrackInfo : UserControlBase
    {
        /// <summary>
        /// One converter instance of each kind is reused by every binding that needs it, rather
        /// than one per binding.
        /// </summary>
        TestDataConverter testDataConverter = new TestDataConverter();		//日期转换
        FloatToStringConverter floatToStringConverter = new FloatToStringConverter();   // float 转换
        Int32ToStringConverter int32ToStringConverter = new Int32ToStringConverter();   // int32 转换
        public CrackInfo()
        {
            // InitializeComponent must run first, because it creates the named controls that
            // InitBinding attaches bindings to.
            this.InitializeComponent();
            this.InitBinding();
        }
        /// <summary>
        /// Binds each control to one property of the CProjectMessage or CCrackTestMessage object
        /// found at call time. The SetValue and CopyValue methods of those classes update these
        /// same instances through their setters, so the controls follow. Two-way bindings with the
        /// PropertyChanged trigger write to the source on every keystroke or selection. Each source
        /// setter that receives a new value raises its change event and, in the test window, sets
        /// BIsDeal.
        /// </summary>
        private void InitBinding()
        {
            //ProjectMessage
            Binding bind_StrProName = new Binding("StrProName")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.ProName.SetBinding(TextBox.TextProperty, bind_StrProName);
            Binding bind_ItemName = new Binding("ItemName")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.ItemName.SetBinding(TextBox.TextProperty, bind_ItemName);
            Binding bind_Builder = new Binding("Builder")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.ConstructionUnit.SetBinding(TextBox.TextProperty, bind_Builder);
            Binding bind_CheckCompany = new Binding("CheckCompany")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.TextUnit.SetBinding(TextBox.TextProperty, bind_CheckCompany);
            Binding bind_CheckBase = new Binding("CheckBase")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // SelectedIndex is bound straight to the int, so CheckBase (and InstrumentType below)
            // stores the zero-based position of the chosen item.
            this.checkBase.SetBinding(ComboBox.SelectedIndexProperty, bind_CheckBase);
            Binding bind_InstrumentType = new Binding("InstrumentType")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.equepment.SetBinding(ComboBox.SelectedIndexProperty, bind_InstrumentType);
            // BuildDay and CheckDay are strings in ProjectMessage, so testDataConverter turns them
            // into the picker's date for display and back into strings when a date is picked.
            Binding bind_BuildDay = new Binding("BuildDay")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = this.testDataConverter
            };
            this.BuildTime.SetBinding(DatePicker.SelectedDateProperty, bind_BuildDay);
            Binding bind_CheckDay = new Binding("CheckDay")
            {
                Source = App.GIETDataManage.CProjectMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = this.testDataConverter
            };
            this.testDay.SetBinding(DatePicker.SelectedDateProperty, bind_CheckDay);


            // CrackTestMessage
            Binding bind_StrStructID = new Binding("StrStructID")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // The crack identifiers are plain text and write back on every keystroke, unlike the
            // numeric fields that follow.
            this.structureNo.SetBinding(TextBox.TextProperty, bind_StrStructID);
            Binding bind_StrTestAreaID = new Binding("StrTestAreaID")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.checkRangeNo.SetBinding(TextBox.TextProperty, bind_StrTestAreaID);
            Binding bind_StrCrackID = new Binding("StrCrackID")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.crackNo.SetBinding(TextBox.TextProperty, bind_StrCrackID);
            // With the Explicit trigger, typing changes only the text box; the value reaches
            // I32SurSpeed only when UpdateSource is called, as UpdateSpeed does on Return. L1, L2,
            // L3, T1, T2 and D are set up the same way.
            Binding bind_I32SurSpeed = new Binding("I32SurSpeed")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = int32ToStringConverter
            };
            this.speed.SetBinding(TextBox.TextProperty, bind_I32SurSpeed);
            Binding bind_I32L1 = new Binding("I32L1")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = int32ToStringConverter
            };
            this.L1.SetBinding(TextBox.TextProperty, bind_I32L1);
            Binding bind_I32L2 = new Binding("I32L2")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = int32ToStringConverter
            };
            this.L2.SetBinding(TextBox.TextProperty, bind_I32L2);
            Binding bind_I32L3 = new Binding("I32L3")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = int32ToStringConverter
            };
            this.L3.SetBinding(TextBox.TextProperty, bind_I32L3);
            Binding bind_FT1 = new Binding("FT1")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter
            };
            this.T1.SetBinding(TextBox.TextProperty, bind_FT1);
            Binding bind_FT2 = new Binding("FT2")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = floatToStringConverter
            };
            this.T2.SetBinding(TextBox.TextProperty, bind_FT2);
            Binding bind_I32D = new Binding("I32D")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = int32ToStringConverter
            };
            this.D.SetBinding(TextBox.TextProperty, bind_I32D);
            // The memo is free text, so like the identifiers it writes back on each change.
            Binding bind_StrMeMo = new Binding("StrMeMo")
            {
                Source = App.GIETDataManage.CCrackTestMessage,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.note.SetBinding(TextBox.TextProperty, bind_StrMeMo);
        }

        /// <summary>
        /// Runs the base handling first, then, on Return, commits whichever of the speed, L1, L2 or
        /// L3 boxes reports focus. Return pressed in any other control is left to the base
        /// handling.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Return)
            {
                if (this.speed.IsFocused)
                {
                    this.UpdateSpeed();
                }
                if (this.L1.IsFocused)
                {
                    this.UpdateL1();
                }
                if (this.L2.IsFocused)
                {
                    this.UpdateL2();
                }
                if (this.L3.IsFocused)
                {
                    this.UpdateL3();
                }
            }
        }

        /// <summary>
        /// Parses the speed box and clamps it to 0..9999, writes the result back into the box, then
        /// pushes it to I32SurSpeed. For example, "12345" becomes 9999 and "0" stays 0.
        /// </summary>
        private void UpdateSpeed()
        {
            int speed = 0;
            try
            {
                speed = Convert.ToInt32(this.speed.Text);
                if (speed < 0)
                {
                    speed = 0;
                }
                if (speed > 9999)
                {
                    speed = 9999;
                }
            }
            catch (System.FormatException)
            {
                // Non-numeric text, including an empty box, restores the value already stored. The
                // box then reverts to it instead of keeping the bad text.
                speed = App.GIETDataManage.CCrackTestMessage.I32SurSpeed;
            }
            catch (System.OverflowException)
            {
                // Beyond Int32 range: clamped by its sign like any other value.
                speed = Convert.ToDouble(this.speed.Text) < 0 ? 0 : 9999;
            }
            // The text is replaced before UpdateSource so that the clamped number, not what was
            // typed, is what the binding converts and stores.
            this.speed.Text = speed.ToString();
            this.speed.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// Same steps as UpdateSpeed, for L1 with the range 1..5000. For example, "0" becomes 1,
        /// "6000" becomes 5000, and unparsable text restores I32L1.
        /// </summary>
        private void UpdateL1()
        {
            int l1 = 0;
            try
            {
                l1 = Convert.ToInt32(this.L1.Text);
                if (l1 < 1)
                {
                    l1 = 1;
                }
                if (l1 > 5000)
                {
                    l1 = 5000;
                }
            }
            catch (System.FormatException)
            {
                l1 = App.GIETDataManage.CCrackTestMessage.I32L1;
            }
            catch (System.OverflowException)
            {
                // A number too large for Int32 is clamped by its sign, so "99999999999" gives
                // 5000.
                l1 = Convert.ToDouble(this.L1.Text) < 1 ? 1 : 5000;
            }
            this.L1.Text = l1.ToString();
            this.L1.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// Same steps as UpdateL1 for the L2 box and I32L2, with the same 1..5000 range.
        /// </summary>
        private void UpdateL2()
        {
            int l2 = 0;
            try
            {
                l2 = Convert.ToInt32(this.L2.Text);
                if (l2 < 1)
                {
                    l2 = 1;
                }
                if (l2 > 5000)
                {
                    l2 = 5000;
                }
            }
            catch (System.FormatException)
            {
                l2 = App.GIETDataManage.CCrackTestMessage.I32L2;
            }
            catch (System.OverflowException)
            {
                l2 = Convert.ToDouble(this.L2.Text) < 1 ? 1 : 5000;
            }
            this.L2.Text = l2.ToString();
            this.L2.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// Same steps as UpdateL1 for the L3 box and I32L3, with the same 1..5000 range.
        /// </summary>
        private void UpdateL3()
        {
            int l3 = 0;
            try
            {
                l3 = Convert.ToInt32(this.L3.Text);
                if (l3 < 1)
                {
                    l3 = 1;
                }
                if (l3 > 5000)
                {
                    l3 = 5000;
                }
            }
            catch (System.FormatException)
            {
                l3 = App.GIETDataManage.CCrackTestMessage.I32L3;
            }
            catch (System.OverflowException)
            {
                l3 = Convert.ToDouble(this.L3.Text) < 1 ? 1 : 5000;
            }
            this.L3.Text = l3.ToString();
            this.L3.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// 输入整数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputInt(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of characters outside 0-9. Setting Handled cancels that
            // typed input, so a minus sign, decimal point or letter never reaches the box.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void LoseFocus_Input(object sender, RoutedEventArgs e)
        {

        }

        private void speed_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
