using System;
using System.IO;
using System.Linq;
using System.Text;

namespace DataViewer.Tests
{
    /// <summary>
    /// Writes a measurement file in the layout that MeasurementDataUtils reads, branch by branch of its version.
    /// Every float array holds its offset plus its index, so that a test can tell the arrays apart.
    /// </summary>
    public class MeasurementFileWriter
    {
        public byte Version = 9;
        public DateTime Created = new DateTime(2016, 5, 4, 3, 2, 1);
        public string Model = "Wheat";
        public ushort OpenIntegrationTime = 1200;
        public ushort ClosedIntegrationTime = 800;
        public ushort FirstWavelength = 300;
        public short WavelengthCount = 30;
        /// <summary>
        /// Versions before 5 and version 254 get only the first four coefficients.
        /// </summary>
        public float[] C = { 301f, 3f, 0f, 0f, 2e-8f, -4e-11f };
        public float AbsorbanceOffset = 0.25f;
        public bool TransformSpectra = true;
        public string[] PredictionNames = { "Protein", "Moisture" };
        public string[] MacroNames = { "Tray" };
        public string[] MacroValues = { "A1" };

        /// <summary>
        /// Element i is aOffset + i.
        /// </summary>
        public static float[] Values(float aOffset, int aCount)
        {
            return Enumerable.Range(0, aCount).Select(i => aOffset + i).ToArray();
        }

        public void Write(string aPath)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(aPath)))
            {
                bool training = Model == "Training Set";
                w.Write(Version);
                // Ticks are counted from the base date below, not from DateTime's zero.
                w.Write(Created.Ticks - new DateTime(1601, 1, 1).Ticks);
                Name(w, Model);
                w.Write(OpenIntegrationTime);
                w.Write(ClosedIntegrationTime);
                w.Write(FirstWavelength);
                w.Write(WavelengthCount);
                // The coefficient count must match what the loader expects for this version, or
                // every later field shifts.
                Floats(w, C.Take(Version >= 5 && Version != 254 ? 6 : 4).ToArray());
                for (int i = 0; i < 4; i++)
                {
                    Floats(w, Values(1000 * (i + 1), 256));  // raw spectra
                }
                // This is read as absorbance before version 9, so index 1 comes back as
                // reflectance 0.1.
                Floats(w, Values(0, 256));                    // reflectance, or its absorbance before version 9
                Floats(w, Values(AbsorbanceOffset, WavelengthCount));
                Floats(w, Values(-100, WavelengthCount));      // second derivative
                Floats(w, Values(-200, WavelengthCount));      // first derivative
                // When false, the block is left out, and the loader has only the version and
                // creation date to tell.
                if (TransformSpectra)
                {
                    Floats(w, Values(-300, WavelengthCount));
                }
                if (Version >= 7)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Floats(w, Values(10000 * (i + 1), 256));  // normalized spectra, hunt slopes, intercepts, R2s
                    }
                }
                w.Write((byte)PredictionNames.Length);
                for (int i = 0; i < PredictionNames.Length; i++)
                {
                    Name(w, PredictionNames[i]);
                    // There are seven floats from version 5 and two before. The first is the
                    // prediction value.
                    Floats(w, Values(10 * (i + 1), Version >= 5 ? 7 : 2));  // value, fit, then fits and scores
                    // Training sets and files before version 5 carry no regression block.
                    if (Version >= 5 && !training)
                    {
                        w.Write((byte)2);
                        Floats(w, Values(900, 4));                     // wavelength, coefficient, twice
                        // The last float is read back as the correction coefficient, 23 and 43.
                        Floats(w, Values(20 * (i + 1), Version >= 8 ? 4 : 2));  // intercept, scalar, corrections
                    }
                }
                w.Write((ushort)7);                   // lot
                w.Write((ushort)8);                   // sample
                Floats(w, Values(50, 3));             // latitude, longitude, HDOP
                // This is a four-byte int, unlike the ushort fields around it.
                w.Write(3600);                        // lamp age
                Floats(w, Values(60, 2));             // battery, then raw battery or raw board temperature
                Floats(w, Values(70, Version <= 4 ? 3 : 2));  // lamp voltages, then board temperature
                w.Write((ushort)4);                   // scans to average
                Floats(w, Values(80, Version <= 4 ? 5 : 18)); // voltages and saturation, or temperatures and saturation or SNR
                w.Write((byte)1);                     // lamp stability
                Name(w, "2.1");
                w.Write((byte)3);                     // hardware version
                if (Version >= 6)
                {
                    Floats(w, Values(90, 3));         // zero level, open hunt slope and R2
                    // One open hunt entry (5000, 12) follows this count, and a count of zero
                    // closed entries comes after.
                    w.Write((byte)1);
                    Floats(w, new float[] { 5000, 12 });
                    Floats(w, Values(95, 2));         // closed hunt slope and R2
                    w.Write((byte)0);
                }
                w.Write((byte)MacroNames.Length);
                for (int i = 0; i < MacroNames.Length; i++)
                {
                    Macro(w, MacroNames[i]);
                    Macro(w, MacroValues[i]);
                }
            }
        }

        /// <summary>
        /// The length prefix is one byte here and two bytes in Macro.
        /// </summary>
        private static void Name(BinaryWriter w, string aText)
        {
            w.Write((byte)aText.Length);
            w.Write(Encoding.UTF8.GetBytes(aText));
        }

        private static void Macro(BinaryWriter w, string aText)
        {
            w.Write((ushort)aText.Length);
            w.Write(Encoding.UTF8.GetBytes(aText));
        }

        private static void Floats(BinaryWriter w, float[] aValues)
        {
            foreach (float v in aValues)
            {
                w.Write(v);
            }
        }
    }
}
