/*
 * Checks that the type converters on Measurement's array properties render them as comma-separated
 * text, with the rows of a jagged array separated by newlines.
 */
using System.ComponentModel;
using DeviceDataLibrary;
using Xunit;

namespace DataViewer.Tests
{
    public class CsvConverterTests
    {
        [Fact]
        public void Converter_ShowsMeasurementArraysAsPropertyGridText()
        {
            Measurement m = new Measurement
            {
                InterpolatedWavelengths = new[] { 300, 303 },
                ModelPredictionNames = new[] { "Protein", "Fat" },
                AbsorbanceSpectra = new[] { 1f, 2f },
                ModelWavelengths = new[] { new[] { 1f, 2f }, new[] { 3f } }
            };
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(m);

            string Text(string aName)
            {
                return (string)properties[aName].Converter.ConvertTo(properties[aName].GetValue(m), typeof(string));
            }

            Assert.Equal("300,303", Text("InterpolatedWavelengths"));
            Assert.Equal("Protein,Fat", Text("ModelPredictionNames"));
            Assert.Equal("1,2", Text("AbsorbanceSpectra"));
            // ModelWavelengths holds {1, 2} and {3}, so each inner array joins with commas and the
            // rows join with a newline, giving "1,2\n3".
            Assert.Equal("1,2\n3", Text("ModelWavelengths"));
            // A value that is not an array, here the int 42, converts to null rather than to text.
            Assert.Null(properties["AbsorbanceSpectra"].Converter.ConvertTo(42, typeof(string)));
        }
    }
}
