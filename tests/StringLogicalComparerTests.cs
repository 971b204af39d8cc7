using DeviceDataLibrary;
using Xunit;

namespace DataViewer.Tests
{
    public class StringLogicalComparerTests
    {
        /// <summary>
        /// Each pair must compare below zero in its order and above zero reversed. Null sorts
        /// before the empty string.
        /// </summary>
        [Theory]
        [InlineData("file2.dat", "file10.dat")]   // numbers by value
        [InlineData("file9", "file10b")]
        [InlineData("a007", "a07")]               // the same number with more leading zeros first
        [InlineData("abc", "ABD")]                // letters without regard to case
        [InlineData("_z", "a")]                   // a special character first
        [InlineData("a-b", "ab")]                 // a special character before a letter
        [InlineData("1a", "a")]                   // a digit before a letter
        [InlineData("ab", "abc")]                 // a prefix first
        [InlineData(null, "")]
        [InlineData("", "a")]
        public void Compare_OrdersNamesNaturally(string aFirst, string aSecond)
        {
            Assert.True(StringLogicalComparer.Compare(aFirst, aSecond) < 0);
            Assert.True(StringLogicalComparer.Compare(aSecond, aFirst) > 0);
        }

        /// <summary>
        /// Null equals null, and case alone never separates two names.
        /// </summary>
        [Theory]
        [InlineData(null, null)]
        [InlineData("", "")]
        [InlineData("File10", "file10")]
        public void Compare_FindsEqualNames(string aFirst, string aSecond)
        {
            Assert.Equal(0, StringLogicalComparer.Compare(aFirst, aSecond));
        }
    }
}
