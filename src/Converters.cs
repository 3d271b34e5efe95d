/*
 * WPF value converters between model values and bound text or DatePicker values. The text
 * converters parse with the binding's culture. On bad input they return
 * DependencyProperty.UnsetValue, which WPF treats as a failed conversion, so the source keeps its
 * old value. TestDataConverter instead uses the invariant culture, turns unreadable text into null
 * and turns null back into an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace OBDATEC
{
    /// <summary>
    /// 日期字符串 "yyyy-MM-dd" 与 DatePicker 的 DateTime? 互转
    /// </summary>
    public class TestDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime dateTime;
            // value as string gives null for a non-string, and TryParseExact then fails, so the
            // DatePicker shows no date. "2016-9-1" also fails, because the pattern needs a
            // two-digit month and day.
            if (DateTime.TryParseExact(value as string, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
            {
                return dateTime;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime? dateTime = value as DateTime?;
            // A cleared DatePicker gives null, which is written back as an empty string rather
            // than null.
            return dateTime.HasValue ? dateTime.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty;
        }
    }

    /// <summary>
    /// float 与文本互转，显示两位小数
    /// </summary>
    public class FloatToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast unboxes, so it throws for anything but a boxed float, such as a double. For
            // example, 3.14159f shows as 3.14, or as 3,14 under a culture with a decimal comma.
            return ((float)value).ToString("f2", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            float fValue;
            if (float.TryParse(value as string, NumberStyles.Float, culture, out fValue))
            {
                return fValue;
            }
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// int 与文本互转
    /// </summary>
    public class Int32ToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same unboxing rule applies here, for int.
            return ((int)value).ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int iValue;
            if (int.TryParse(value as string, NumberStyles.Integer, culture, out iValue))
            {
                return iValue;
            }
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// DateTime 转日期文本
    /// </summary>
    public class DataToStringConverter : IValueConverter
    {
        /// <summary>
        /// The field is protected and is set only in constructors, so a subclass changes both
        /// directions at once.
        /// </summary>
        protected string strFormat = "yyyy-MM-dd";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((DateTime)value).ToString(strFormat, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime dateTime;
            // The text must match the same format exactly, so text made by Convert reads back, but
            // a string with both date and time does not.
            if (DateTime.TryParseExact(value as string, strFormat, culture, DateTimeStyles.None, out dateTime))
            {
                return dateTime;
            }
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// DateTime 转时间文本
    /// </summary>
    public class TimeToStringConverter : DataToStringConverter
    {
        /// <summary>
        /// Reuses the date converter's logic with a 24-hour time pattern, so 2:05:09 pm shows as
        /// 14:05:09.
        /// </summary>
        public TimeToStringConverter()
        {
            strFormat = "HH:mm:ss";
        }
    }
}
