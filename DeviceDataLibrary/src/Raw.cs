/*
 * Stores a file name and an array of raw spectrum values for a Common-derived record. The
 * attributes hide the name from property grids and show the array there as read-only.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DeviceDataLibrary
{
    public class Raw : Common
    {
        private string mFilename = "";

        [Browsable(false), Category("Common")]
        public override string Filename
        {
            get
            {
                return mFilename;
            }
            set
            {
                mFilename = value;
            }
        }

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private float[] mData = new float[0];

        [Category("Raw Spectra"), ReadOnly(true)]
        public float[] DiagnosticSpectra
        {
            get
            {
                return mData;
            }
            set
            {
                mData = value;
            }
        }
    }
}
