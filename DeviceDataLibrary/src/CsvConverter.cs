/*
 * Turns int, string and float arrays, and arrays of float arrays, into comma separated text when a
 * string is requested, and hands other target types to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;


namespace DeviceDataLibrary
{
    /// <summary>
    /// Converts a measurement's arrays to comma separated text, one line per inner array.
    /// </summary>
    public class CsvConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            // Any exception, such as from a null value or a failed cast, makes the method return
            // null instead of throwing.
            try
            {
                if (destinationType == typeof(string))
                {
                    var type = value.GetType();
                    if (type == typeof(int[]))
                    {
                        return string.Join(",", (int[]) value);
                    }
                    if (type == typeof(string[]))
                    {
                        return string.Join(",", (string[]) value);
                    }
                    if (type == typeof(float[][]))
                    {
                        var arrayOfArrays = (Array) value;
                        var strArray = new string[arrayOfArrays.Length];
                        for (var i = 0; i < strArray.Length; i++)
                        {
                            strArray[i] = string.Join(",", (float[]) arrayOfArrays.GetValue(i));
                        }
                        // Rows are joined by newlines, so {{1,2},{3}} becomes "1,2\n3".
                        return string.Join("\n", strArray);
                    }
                    // Every other value type is cast to float[], so an unhandled type ends in the
                    // catch and yields null.
                    return string.Join(",", (float[]) value);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
