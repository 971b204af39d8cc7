/*
 * Parses a versioned binary record of spectra, calibration coefficients, model predictions and
 * device readings into Measurement objects, and writes groups of such files out as comma-separated
 * rows. LoadLinearInterpolationData reads the start of a record into static fields (C0 to C5 and
 * two wavelength tables), which pixelWavelength(int) and the export code read afterwards, so each
 * file processed replaces the calibration left by the one before. LoadMeasurement runs that header
 * pass first, then rewinds and walks the record field by field, using the version byte to decide
 * which blocks are present. Export writes a header row from the first file, keeps the output
 * writer in a static field, and calls ExportData once per file, which reopens the file, reloads
 * its calibration and appends rows through that writer.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace DeviceDataLibrary
{
    /// <summary>
    /// Every member is static, so the coefficient fields, wavelength tables and writer below are
    /// shared by all callers; a value loaded by one call stays visible until the next load or
    /// export overwrites it.
    /// </summary>
    public class MeasurementDataUtils
    {        
        /// <summary>
        /// Number of raw pixels per spectrum; each raw block in a file is 256 four-byte floats, or
        /// 1024 bytes, which is why ExportData skips whole raw blocks in multiples of 1024 and the
        /// reflectance block as the fifth such block.
        /// </summary>
        private const UInt16 SPECTROMETER_PIXEL_COUNT = 256;

        /// <summary>
        /// Output writer shared between Export, which creates it over the output file, and
        /// ExportData, which appends each row to it; ExportData depends on Export having set it
        /// first.
        /// </summary>
        private static StreamWriter streamWriter;

        /// <summary>
        /// Reads the entire file into memory just to return its first byte, the format version, as
        /// a value from 0 to 255; an empty file makes the index access throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static int DetectVersion(string aFile)
        {
            byte[] results = File.ReadAllBytes(aFile);
            return results[0];
        }

        /// <summary>
        /// Numeric values of these members are compared against the spectra id passed to Export and
        /// ExportData; in the shown code only the three interpolated members are referenced by
        /// name, while other ids are handled by their number alone.
        /// </summary>
        public enum ScanTypes
        {
            ModelResults = 0,
            ModelResultsandRecordDetails = 1,
            RawLampOnShutterClosedSpectra = 2,
            RawLampOnShutterOpenSpectra = 3,
            RawLampOffShutterClosedSpectra = 4,
            RawLampOffShutterOpenSpectra = 5,
            RawReflectanceSpectra = 6,
            InterpolatedAbsorbanceSpectra = 7,
            Interpolated1stDerivativeAbsorbanceSpectra = 8,
            Interpolated2ndDerivativeAbsorbanceSpectra = 9
        }

        /// <summary>
        /// Maps a spectra id to the label written in the first header cell of a spectra export; any
        /// id outside 0 to 11 falls through the switch and yields an empty label.
        /// </summary>
        private static string getSpectraName(int aSpectra)        
        {
            switch (aSpectra)
            {                
                //macro output
                case 0:
                    {
                        return "AutomaticIntegrationScan2Spectra";
                    }
                case 1:
                    {
                        return "LampOnShutterClosedSpectra";
                    }
                case 2:
                    {
                        return "AutomaticIntegrationScan2Spectra";
                    }
                case 3:
                    {
                        return "LampOnShutterOpenSpectra";
                    }
                case 4:
                    {
                        return "LampOffShutterOpenSpectra";
                    }
                case 5:
                    {
                        return "LampOffShutterClosedSpectra";
                    }
                case 6:
                    {
                        return "ReflectanceSpectra";
                    }
                case 7:
                    {
                        return "AbsorbanceSpectra";
                    }
                case 8:
                    {
                        return "Smoothed1stDerivativeAbsorbanceSpectra";
                    }
                case 9:
                    {
                        return "Interpolated1stDerivativeAbsorbanceSpectra";
                    }
                case 10:
                    {
                        return "Smoothed2ndDerivativeAbsorbanceSpectra";
                    }
                case 11:
                    {
                        return "Interpolated2ndDerivativeAbsorbanceSpectra";
                    }
            }               
            return "";
        }

        // Linear Interpolated Constants
        private static float C0 = 0.0f;
        /// <summary>
        /// C0 to C5 are overwritten on every call to LoadLinearInterpolationData;
        /// pixelWavelength(int) and the coefficient cells of interpolated export rows read whatever
        /// the last loaded file stored.
        /// </summary>
        private static float C1 = 0.0f;
        private static float C2 = 0.0f;
        private static float C3 = 0.0f;
        private static float C4 = 0.0f;
        private static float C5 = 0.0f;

        /// <summary>
        /// Pixel wavelengths
        /// </summary>
        private static float[] spectrometerWavelengths = { };

        /// <summary>
        /// Integer wavelengths of the interpolated spectra, spaced 3 apart from the record's first
        /// wavelength; its length also tells ExportData how many floats each interpolated block in
        /// the file holds. It stays empty until a file has been loaded.
        /// </summary>
        private static int[] interpolatedWavelengths = { };

        /// <summary>
        /// Opens the file for shared reading, parses its calibration from offset 0 and closes it
        /// again, leaving the results in the static fields.
        /// </summary>
        private static void LoadLinearInterpolationData(string aFilename)
        {

            FileStream fs = File.Open(aFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
            LoadLinearInterpolationData(fs, 0);
            fs.Close();
        }

        /// <summary>
        /// aOffset is where the record begins inside the stream. The layout read here is: version
        /// byte, 8-byte timestamp, name length byte and name, two 16-bit integration times, 16-bit
        /// first wavelength, 16-bit wavelength count, C0 to C3, and for some versions C4 and C5.
        /// The stream is left positioned just after the last coefficient read, so callers that need
        /// other fields must seek back.
        /// </summary>
        private static void LoadLinearInterpolationData(FileStream fs, int aOffset)
        {
            fs.Seek(aOffset, SeekOrigin.Begin);

            // ReadByte returns -1 at end of stream; that value matches neither 254 nor >= 5, so it
            // falls into the default-coefficient branch below.
            int FileVersion = fs.ReadByte();

            //model name
            fs.Seek(8, SeekOrigin.Current);//skip over the 64bit timestamp
            // A single length byte, so the name is at most 255 bytes; the name itself is skipped
            // because only the numeric fields are needed here.
            int nameLength = fs.ReadByte();
            fs.Seek(nameLength, SeekOrigin.Current);

            //required to calculate the wavelengths
            //skip integration time
            fs.Seek(4, SeekOrigin.Current);

            // The four skipped bytes are the shutter-open and shutter-closed 16-bit integration
            // times that LoadMeasurement reads individually.
            byte[] value = new byte[2];
            fs.Read(value, 0, value.Length);

            // BitConverter decodes in the machine's byte order, as it does for every field in this
            // file.
            UInt16 firstWavelength = BitConverter.ToUInt16(value, 0);//first Wavelength
            byte[] value1 = new byte[2];
            fs.Read(value1, 0, value1.Length);

            // Unsigned 16-bit count, so up to 65535 interpolated points.
            UInt16 wavelengthCount = BitConverter.ToUInt16(value1, 0);//wavelength count

            //calculate the wavelengths
            interpolatedWavelengths = new int[wavelengthCount];
            for (int i = 0; i < interpolatedWavelengths.Length; i++)
            {
                // Example: first wavelength 300 and count 4 give 300, 303, 306, 309.
                interpolatedWavelengths[i] = firstWavelength + (i * 3);
            }

            //load constants            
            byte[] v = new byte[4];
            // C0 to C3 follow in order, four bytes each, and are present in every version handled
            // here.
            fs.Read(v, 0, v.Length);
            C0 = BitConverter.ToSingle(v, 0);

            byte[] v1 = new byte[4];
            fs.Read(v1, 0, v1.Length);
            C1 = BitConverter.ToSingle(v1, 0);

            byte[] v2 = new byte[4];
            fs.Read(v2, 0, v2.Length);
            C2 = BitConverter.ToSingle(v2, 0);

            byte[] v3 = new byte[4];
            fs.Read(v3, 0, v3.Length);
            C3 = BitConverter.ToSingle(v3, 0);

            //for version <=254 we assume the C4 and C5 constants.
            if (FileVersion == 254)
            {
                // Version 254 is tested before the >= 5 branch, so although it is numerically
                // above 5 it reads no bytes for C4 and C5 and takes the fixed values instead,
                // leaving the stream 8 bytes earlier than a version 5 to 253 or 255 record.
                C4 = (float)2.9180583e-08;
                C5 = (float)-4.6761487e-11;
            }
            else if (FileVersion >= 5)//else we load it
            {                
                // Reached for versions 5 to 253 and 255, which store C4 and C5 as two more floats.
                byte[] v4 = new byte[4];
                fs.Read(v4, 0, v4.Length);
                C4 = BitConverter.ToSingle(v4, 0);

                byte[] v5 = new byte[4];
                fs.Read(v5, 0, v5.Length); 
                C5 = BitConverter.ToSingle(v5, 0);
            }
            else//else file version <=4
            {
                //but they are empty in the file so use default.
                C4 = (float)2.9180583e-08;
                C5 = (float)-4.6761487e-11;
            }

            //derive spectrometer wavelengths, same as interpolated but in 256 array.
            spectrometerWavelengths = new float[SPECTROMETER_PIXEL_COUNT];
            // Must run after all six coefficients are set, since pixelWavelength(int) reads the
            // static C0 to C5; each of the 256 entries is the wavelength for that pixel index.
            for (int i = 0; i < spectrometerWavelengths.Length; i++)
            {
                spectrometerWavelengths[i] = pixelWavelength(i);
            }
        }        

        /// <summary>
        /// Calculate the pixel wavelength
        /// </summary>
        /// <param name="aPixel">0-255, 0-based</param>
        /// <returns></returns>
        private static float pixelWavelength(int aPixel)
        {
            // When C4 + C5 is exactly zero the wavelength is a cubic in the zero-based pixel;
            // otherwise it is a fifth-degree polynomial in the one-based pixel (aPixel + 1).
            // Example: for pixel 0 the first form gives C0, the second gives C0 + C1 + C2 + C3 +
            // C4 + C5. The load paths above set non-zero C4 and C5 for versions 254 and below 5,
            // so the cubic form is only reached when a file stores C4 and C5 that sum to zero.
            if ((C5 + C4) == 0)//we use a different equation dependent on this condition
            {
                // Each term is narrowed to float before summing, so the result carries
                // single-precision rounding per term.
                return (float)(C0 + (float)(C1 * aPixel) + (float)(C2 * Math.Pow(aPixel, 2)) + (float)(C3 * Math.Pow(aPixel, 3)));
            }
            else
            {
                return (float)(C0 + (float)(C1 * (aPixel + 1)) + (float)(C2 * Math.Pow(aPixel + 1, 2)) + (float)(C3 * Math.Pow(aPixel + 1, 3))
            + (float)(C4 * (Math.Pow(aPixel + 1, 4))) + (float)(C5 * (Math.Pow(aPixel + 1, 5))));
            }

        }

        /// <summary>
        /// Returns one entry per path, in input order; because LoadMeasurement returns null on any
        /// failure, unreadable files appear as null entries rather than stopping the loop.
        /// </summary>
        public static List<Measurement> LoadMeasurements(string[] aFiles)
        {
            List<Measurement> list = new List<Measurement>();
            for (int i = 0; i < aFiles.Length; i++)
            {
                list.Add(LoadMeasurement(aFiles[i]));
            }
            return list;
        }

        /// <summary>
        /// Opens with shared read access and passes only the file name, without directory, to be
        /// stored on the measurement. Any exception while opening or parsing, such as a missing
        /// file or a length byte of -1 at end of stream sizing an array, yields null; a short read
        /// at the end of the file does not throw by itself and leaves the buffer's earlier contents
        /// in place.
        /// </summary>
        public static Measurement LoadMeasurement(string aFilename)
        {
            Measurement m;
            try
            {
                using (FileStream fs = File.Open(aFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    m = LoadMeasurement(Path.GetFileName(aFilename), fs, 0);
                }
            }
            catch
            {
                m = null;
            }
            return m;
        }

        /// <summary>
        /// Parses one record starting at aOffset. It first runs LoadLinearInterpolationData, which
        /// replaces the static calibration, and keeps a reference to the new
        /// interpolatedWavelengths array; later loads allocate a fresh array, so this measurement's
        /// reference is not changed by them. All remaining fields are read strictly in file order,
        /// so adding or moving a read shifts every field after it.
        /// </summary>
        public static Measurement LoadMeasurement(string aFileName, FileStream fs, int aOffset)
        {
            Measurement m = new Measurement();
            LoadLinearInterpolationData(fs, aOffset);
            m.InterpolatedWavelengths = interpolatedWavelengths;
            // The calibration pass left the stream after the coefficients, so it must return to
            // the record start before reading the header fields again.
            fs.Seek(aOffset, SeekOrigin.Begin);
            m.Filename = aFileName;

            //version information
            m.FileVersion = (byte)fs.ReadByte();
            //file creation date
            byte[] value = new byte[8];
            // Eight-byte timestamp, decoded below.
            fs.Read(value, 0, 8);

            long longValue = 0;
            DateTime dt = new DateTime();
            try
            {
                // The 64-bit value is treated as a count of 100-nanosecond ticks and shifted by
                // the ticks of the epoch parsed here, giving an absolute DateTime.
                longValue = BitConverter.ToInt64(value, 0);
                longValue += DateTime.Parse("01/01/1601 00:00:00").Ticks;
                dt = new DateTime(longValue);
                // A time outside the accepted window throws into the catch, but the catch still
                // stores dt, so an out-of-window time is kept as read; only a tick count the
                // DateTime constructor rejects leaves dt at its default value.
                if ((dt.Ticks < new DateTime(2012, 1, 1).Ticks) || (dt.Ticks > new DateTime(2020, 1, 1).Ticks))
                {
                    throw new Exception("Error!");
                }
                //now set it
                m.CreatedDateTime = dt;                
            }
            catch
            {
                m.CreatedDateTime = dt;
            }   
         

            //models            
            int modelNameLength = fs.ReadByte();
            // One length byte, so the model name is at most 255 bytes; a -1 from ReadByte at end
            // of stream makes this allocation throw, which the string overload of LoadMeasurement
            // turns into null.
            byte[] modelNameData = new byte[modelNameLength];
            fs.Read(modelNameData, 0, modelNameLength);
            // Decoded as UTF-8; this value is later compared with "Training Set" to decide whether
            // some blocks are present.
            m.ModelName = Encoding.UTF8.GetString(modelNameData);

            //shutter open integration time
            byte[] newData1 = new byte[2];
            fs.Read(newData1, 0, 2);
            // Both integration times are unsigned 16-bit values, stored first as whole numbers and
            // scaled below for newer versions.
            m.ShutterOpenIntegrationTime = BitConverter.ToUInt16(newData1, 0);

            //shutter closed integration time
            newData1 = new byte[2];
            fs.Read(newData1, 0, 2);
            m.ShutterClosedIntegrationTime = BitConverter.ToUInt16(newData1, 0);

            //fix the int time in the file, we write in 100 micros, but previous versions written in micros.
            if (m.FileVersion >= 5)
            {
                // Example: a stored value of 1234 becomes 123.4 for a version 5 or later record,
                // while a version 4 record keeps 1234.
                m.ShutterClosedIntegrationTime = m.ShutterClosedIntegrationTime / 10.0f;
                m.ShutterOpenIntegrationTime = m.ShutterOpenIntegrationTime / 10.0f;
            }

            //wavelength count, and first wavelength, these are gleaned from the linear interpolation constants.
            byte[] newData2 = new byte[2];
            fs.Read(newData2, 0, 2);
            // These two fields repeat what the calibration pass read; the count is decoded here as
            // a signed 16-bit value and sizes the three interpolated arrays below.
            m.FirstWavelength = BitConverter.ToUInt16(newData2, 0);
            byte[] newData3 = new byte[2];
            fs.Read(newData3, 0, 2);
            m.NumberOfWavelengths = BitConverter.ToInt16(newData3, 0);

            //linear interpolation data
            byte[] newData4 = new byte[4];
            fs.Read(newData4, 0, 4);
            // C0 to C3 are copied onto the measurement so that pixelWavelength(float, Measurement)
            // can work from this record alone rather than from the shared static fields.
            m.C0 = BitConverter.ToSingle(newData4, 0);

            newData4 = new byte[4];
            fs.Read(newData4, 0, 4);
            m.C1 = BitConverter.ToSingle(newData4, 0);

            newData4 = new byte[4];
            fs.Read(newData4, 0, 4);
            m.C2 = BitConverter.ToSingle(newData4, 0);

            newData4 = new byte[4];
            fs.Read(newData4, 0, 4);
            m.C3 = BitConverter.ToSingle(newData4, 0);

            //C4 and C5 are newly added to this version.
            //for version <=254 we assume the C4 and C5 constants, we know these because we are using this version
            //in the exact same manner (6th degree poly)
            if (m.FileVersion == 254)
            {
                // Same version rule as the static load: 254 takes fixed values without reading, 5
                // and above read two floats, anything else takes the fixed values.
                m.C4 = (float)2.9180583e-08;
                m.C5 = (float)-4.6761487e-11;
            }
            else if (m.FileVersion >= 5)//else we load it
            {
                newData4 = new byte[4];
                fs.Read(newData4, 0, 4);
                m.C4 = BitConverter.ToSingle(newData4, 0);

                newData4 = new byte[4];
                fs.Read(newData4, 0, 4);
                m.C5 = BitConverter.ToSingle(newData4, 0);
            }
            else//else file version <=4
            {
                //but they are empty in the file so use default.
                m.C4 = (float)2.9180583e-08;
                m.C5 = (float)-4.6761487e-11;
            }

            //spectra counts, raw spectra, reflectance, absorbance
            m.LampOnShutterClosedSpectra = new float[SPECTROMETER_PIXEL_COUNT];
            // Four raw spectra of 256 floats follow in this order: lamp on shutter closed, lamp on
            // shutter open, lamp off shutter closed, lamp off shutter open. The same four-byte
            // buffer is reused for each element.
            byte[] newData5 = new byte[4];
            for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
            {
                fs.Read(newData5, 0, 4);
                m.LampOnShutterClosedSpectra[i] = BitConverter.ToSingle(newData5, 0);
            }

            m.LampOnShutterOpenSpectra = new float[SPECTROMETER_PIXEL_COUNT];
            newData5 = new byte[4];
            for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
            {
                fs.Read(newData5, 0, 4);
                m.LampOnShutterOpenSpectra[i] = BitConverter.ToSingle(newData5, 0);
            }

            m.LampOffShutterClosedSpectra = new float[SPECTROMETER_PIXEL_COUNT];
            newData5 = new byte[4];
            for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
            {
                fs.Read(newData5, 0, 4);
                m.LampOffShutterClosedSpectra[i] = BitConverter.ToSingle(newData5, 0);
            }

            m.LampOffShutterOpenSpectra = new float[SPECTROMETER_PIXEL_COUNT];
            newData5 = new byte[4];
            for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
            {
                fs.Read(newData5, 0, 4);
                m.LampOffShutterOpenSpectra[i] = BitConverter.ToSingle(newData5, 0);
            }

            //reflectance spectra
            if (m.FileVersion >= 9)
            {
                // Version 9 and later store reflectance directly. Earlier versions store a value v
                // in this fifth 256-float block and it is turned into 1 / 10^v; for example 0
                // becomes 1 and 0.5 becomes about 0.316.
                m.ReflectanceSpectra = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.ReflectanceSpectra[i] = BitConverter.ToSingle(newData5, 0);
                }
            }
            else
            {
                m.ReflectanceSpectra = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.ReflectanceSpectra[i] = (float)((1d / Math.Pow(10, BitConverter.ToSingle(newData5, 0))));
                }
            }

            //absorbance, 2nd derivative, 1st derivative            
            m.AbsorbanceSpectra = new float[m.NumberOfWavelengths];
            // Three blocks of NumberOfWavelengths floats follow: absorbance, then second
            // derivative, then first derivative; ExportData's seeks for ids 7, 9 and 8 rely on
            // this order.
            newData5 = new byte[4];
            for (int i = 0; i < m.NumberOfWavelengths; i++)
            {
                fs.Read(newData5, 0, 4);
                m.AbsorbanceSpectra[i] = BitConverter.ToSingle(newData5, 0);
            }

            m.SecondDerivativeSpectra = new float[m.NumberOfWavelengths];
            newData5 = new byte[4];
            for (int i = 0; i < m.NumberOfWavelengths; i++)
            {
                fs.Read(newData5, 0, 4);
                m.SecondDerivativeSpectra[i] = BitConverter.ToSingle(newData5, 0);
            }

            m.FirstDerivativeSpectra = new float[m.NumberOfWavelengths];
            newData5 = new byte[4];
            for (int i = 0; i < m.NumberOfWavelengths; i++)
            {
                fs.Read(newData5, 0, 4);
                m.FirstDerivativeSpectra[i] = BitConverter.ToSingle(newData5, 0);
            }


            //117 pseudo-absorbance
            if ((!(m.ModelName.Equals("Training Set")) || (m.CreatedDateTime > new DateTime(2018, 8, 21, 10, 35, 0))))
            {
                // The block is read unless the model name is exactly "Training Set" and the record
                // time is at or before the fixed cut-off; when it is not read,
                // TransformMacroSpectra is not assigned here and the next read starts where this
                // block would have been.
                m.TransformMacroSpectra = new float[m.NumberOfWavelengths];
                newData5 = new byte[4];
                for (int i = 0; i < m.NumberOfWavelengths; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.TransformMacroSpectra[i] = BitConverter.ToSingle(newData5, 0);
                }
            }

            //lookup spectra and hunt coefficients
            if (m.FileVersion >= 7)
            {
                // Version 7 and later add eight more 256-float blocks, in this order: normalized
                // closed, normalized open, then slopes, intercepts and R2 values for shutter
                // closed and for shutter open.
                m.NormalizedShutterClosedSpectra = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.NormalizedShutterClosedSpectra[i] = BitConverter.ToSingle(newData5, 0);
                }

                m.NormalizedShutterOpenSpectra = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.NormalizedShutterOpenSpectra[i] = BitConverter.ToSingle(newData5, 0);
                }

                m.LinearHuntShutterClosedPixelSlopes = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.LinearHuntShutterClosedPixelSlopes[i] = BitConverter.ToSingle(newData5, 0);
                }

                m.LinearHuntShutterClosedPixelIntercepts = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.LinearHuntShutterClosedPixelIntercepts[i] = BitConverter.ToSingle(newData5, 0);
                }

                m.LinearHuntShutterClosedPixelR2s = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.LinearHuntShutterClosedPixelR2s[i] = BitConverter.ToSingle(newData5, 0);
                }

                m.LinearHuntShutterOpenPixelSlopes = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.LinearHuntShutterOpenPixelSlopes[i] = BitConverter.ToSingle(newData5, 0);
                }

                m.LinearHuntShutterOpenPixelIntercepts = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.LinearHuntShutterOpenPixelIntercepts[i] = BitConverter.ToSingle(newData5, 0);
                }

                m.LinearHuntShutterOpenPixelR2s = new float[SPECTROMETER_PIXEL_COUNT];
                newData5 = new byte[4];
                for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
                {
                    fs.Read(newData5, 0, 4);
                    m.LinearHuntShutterOpenPixelR2s[i] = BitConverter.ToSingle(newData5, 0);
                }
            }            
            
            //number of models processed
            m.ModelPredictionCount = fs.ReadByte();
            // One byte gives the number of model entries; 0, or -1 at end of stream, skips the
            // whole block and leaves the per-model arrays unassigned here.
            if (m.ModelPredictionCount > 0)
            {
                // Every per-model array has one slot per model entry, indexed by the loop position
                // below.
                m.ModelPredictionValues = new float[m.ModelPredictionCount];
                m.ModelPredictionFits = new float[m.ModelPredictionCount];
                m.ModelPredictionNames = new string[m.ModelPredictionCount];
                m.ModelRegressionCoefficients = new float[m.ModelPredictionCount][];
                m.ModelIntercepts = new float[m.ModelPredictionCount];
                m.SpectraCorrectionScalars = new float[m.ModelPredictionCount];
                m.SpectraModelFits = new float[m.ModelPredictionCount];
                m.SpectraPredictionFits = new float[m.ModelPredictionCount];
                m.PCScores = new float[m.ModelPredictionCount];
                m.PCBasedEstimatedErrors = new float[m.ModelPredictionCount];
                m.PredictionValueScores = new float[m.ModelPredictionCount];

                if (m.FileVersion >= 8)
                {
                    // The two correction arrays exist only for version 8 and later, the same
                    // condition that guards their reads below.
                    m.PredictionCorrectionIntercepts = new float[m.ModelPredictionCount];
                    m.PredictionCorrectionCoefficients = new float[m.ModelPredictionCount];
                }

                m.ModelWavelengths = new float[m.ModelPredictionCount][];
                m.ModelRegressionCoefficients = new float[m.ModelPredictionCount][];

                if (m.FileVersion >= 5)
                {
                    for (int i = 0; i < m.ModelPredictionCount; i++)
                    {
                        // Per-model layout for version 5 and later: name length byte, ASCII name,
                        // then seven floats. Unless this measurement's own ModelName is "Training
                        // Set", a count byte follows with that many wavelength and coefficient
                        // float pairs, then intercept and correction scalar, plus two correction
                        // floats for version 8 and later. Example: count 2 in a version 8 record
                        // takes 1 + 16 + 8 + 8 = 33 bytes after the seven floats.
                        int nameLength = fs.ReadByte();

                        byte[] nameData = new byte[nameLength];
                        fs.Read(nameData, 0, nameLength);
                        // ASCII decoding turns any byte above 127 into '?'.
                        m.ModelPredictionNames[i] = new string(System.Text.Encoding.ASCII.GetChars(nameData, 0, nameLength));

                        // One four-byte buffer serves all seven fixed floats, each decoded before
                        // the next read overwrites it.
                        byte[] predictionData = new byte[4];
                        fs.Read(predictionData, 0, 4);
                        m.ModelPredictionValues[i] = BitConverter.ToSingle(predictionData, 0);

                        fs.Read(predictionData, 0, 4);
                        m.ModelPredictionFits[i] = BitConverter.ToSingle(predictionData, 0);

                        fs.Read(predictionData, 0, 4);
                        m.SpectraModelFits[i] = BitConverter.ToSingle(predictionData, 0);

                        fs.Read(predictionData, 0, 4);
                        m.SpectraPredictionFits[i] = BitConverter.ToSingle(predictionData, 0);

                        fs.Read(predictionData, 0, 4);
                        m.PCScores[i] = BitConverter.ToSingle(predictionData, 0);

                        fs.Read(predictionData, 0, 4);
                        m.PCBasedEstimatedErrors[i] = BitConverter.ToSingle(predictionData, 0);

                        fs.Read(predictionData, 0, 4);
                        m.PredictionValueScores[i] = BitConverter.ToSingle(predictionData, 0);

                        // The check uses the measurement's ModelName, not the per-model name read
                        // above, so for a "Training Set" record none of the entries carry
                        // regression data and the arrays for them stay at their defaults.
                        if (!(m.ModelName.Equals("Training Set")))
                        {
                            int count = fs.ReadByte();
                            //do not load regression stuff for training
                            m.ModelWavelengths[i] = new float[count];
                            m.ModelRegressionCoefficients[i] = new float[count];
                            for (int j = 0; j < count; j++)
                            {
                                byte[] w = new byte[4];
                                fs.Read(w, 0, 4);
                                m.ModelWavelengths[i][j] = BitConverter.ToSingle(w, 0);

                                byte[] q = new byte[4];
                                fs.Read(q, 0, 4);
                                m.ModelRegressionCoefficients[i][j] = BitConverter.ToSingle(q, 0);
                            }
                            byte[] r = new byte[4];
                            fs.Read(r, 0, 4);
                            m.ModelIntercepts[i] = BitConverter.ToSingle(r, 0);

                            byte[] r2 = new byte[4];
                            fs.Read(r2, 0, 4);
                            m.SpectraCorrectionScalars[i] = BitConverter.ToSingle(r2, 0);

                            if (m.FileVersion >= 8)
                            {
                                byte[] r3 = new byte[4];
                                fs.Read(r3, 0, 4);
                                m.PredictionCorrectionIntercepts[i] = BitConverter.ToSingle(r3, 0);

                                byte[] r4 = new byte[4];
                                fs.Read(r4, 0, 4);
                                m.PredictionCorrectionCoefficients[i] = BitConverter.ToSingle(r4, 0);
                            }
                        }//end if not training
                    }//for      
                }//if version >= 5
                else
                {
                    //version <=4
                    for (int i = 0; i < m.ModelPredictionCount; i++)
                    {
                        // Records before version 5 hold only the name, prediction value and
                        // prediction fit per model.
                        int nameLength = fs.ReadByte();

                        byte[] nameData = new byte[nameLength];
                        fs.Read(nameData, 0, nameLength);
                        m.ModelPredictionNames[i] = new string(System.Text.Encoding.ASCII.GetChars(nameData, 0, nameLength));

                        byte[] predictionData = new byte[4];
                        fs.Read(predictionData, 0, 4);
                        m.ModelPredictionValues[i] = BitConverter.ToSingle(predictionData, 0);

                        fs.Read(predictionData, 0, 4);
                        m.ModelPredictionFits[i] = BitConverter.ToSingle(predictionData, 0);
                    }
                }
            } //number of models processed

            //remaining details
            byte[] newData6 = new byte[2];
            // The trailing device fields start here with lot and sample numbers as unsigned 16-bit
            // values.
            fs.Read(newData6, 0, 2);
            m.LotNumber = BitConverter.ToUInt16(newData6, 0);
            byte[] newData7 = new byte[2];
            fs.Read(newData7, 0, 2);
            m.SampleNumber = BitConverter.ToUInt16(newData7, 0);
            byte[] newData8 = new byte[4];
            fs.Read(newData8, 0, 4);
            // Latitude, longitude and the fix quality below are widened to double and kept as
            // strings with seven decimals, formatted in the current culture.
            m.GPSLatitude = (((double)BitConverter.ToSingle(newData8, 0)).ToString("0.0000000"));
            byte[] newData9 = new byte[4];
            fs.Read(newData9, 0, 4);
            m.GPSLongitude = (((double)BitConverter.ToSingle(newData9, 0)).ToString("0.0000000"));
            
            //HDOP from file. 
            byte[] newData9HDOP = new byte[4];
            fs.Read(newData9HDOP, 0, 4);
            m.GPSFixQuality = (((double)BitConverter.ToSingle(newData9HDOP, 0)).ToString("0.0000000"));

            byte[] lampageData = new byte[4];
            fs.Read(lampageData, 0, 4);
            // Lamp age is a signed 32-bit integer, the only four-byte integer in the trailing
            // fields.
            m.LampAge = BitConverter.ToInt32(lampageData, 0);

            byte[] batterylevelCalculated = new byte[4];
            fs.Read(batterylevelCalculated, 0, 4);
            m.BatteryLevelCalculated = BitConverter.ToSingle(batterylevelCalculated, 0);

            //118 and above
            if (m.FileVersion >= 5)
            {
                // Version 5 and later insert the raw battery reading here, between the calculated
                // battery level and the lamp voltages.
                byte[] batterylevelRaw = new byte[4];
                fs.Read(batterylevelRaw, 0, 4);
                m.BatteryLevelRaw = BitConverter.ToSingle(batterylevelRaw, 0);
            }

            //117 and below
            byte[] boardTemperatureRaw;
            // Records up to version 4 place the raw board temperature here instead, so the
            // positions of every later field differ between the two version ranges.
            if (m.FileVersion <= 4)
            {
                boardTemperatureRaw = new byte[4];
                fs.Read(boardTemperatureRaw, 0, 4);
                m.TemperatureRaw = BitConverter.ToSingle(boardTemperatureRaw, 0);
            }

            byte[] lampVoltageOnAfter = new byte[4];
            fs.Read(lampVoltageOnAfter, 0, 4);
            // Both lamp voltage readings are present in every version and share one buffer
            // variable, reassigned before the second read.
            m.VoltageAfterTurningLampOn = BitConverter.ToSingle(lampVoltageOnAfter, 0);

            lampVoltageOnAfter = new byte[4];
            fs.Read(lampVoltageOnAfter, 0, 4);
            m.VoltageBeforeTurningLampOff = BitConverter.ToSingle(lampVoltageOnAfter, 0);

            //117 and lower
            byte[] boardTemperatureCalculated;
            if (m.FileVersion <= 4)
            {                
                boardTemperatureCalculated = new byte[4];
                fs.Read(boardTemperatureCalculated, 0, 4);
                // Version 4 and earlier store the calculated board temperature after the two lamp
                // voltages, read in the same guarded way as the raw temperature above.
                m.TemperatureCalculated = BitConverter.ToSingle(boardTemperatureCalculated, 0);
            }

            //scans to average
            byte[] scansToAverageData = new byte[2];
            fs.Read(scansToAverageData, 0, 2);
            // Unsigned 16-bit count, read for every version between the voltage and temperature
            // sections.
            m.ScansToAverage = BitConverter.ToUInt16(scansToAverageData, 0);

            //117 and below
            if (m.FileVersion <= 4)
            {
                //voltages 117-
                byte[] lampVoltage = new byte[4];
                fs.Read(lampVoltage, 0, 4);
                // Version 4 and earlier end this section with four per-state lamp voltages and a
                // saturation level, five floats in all.
                m.LampOnShutterOpenLampVoltage = BitConverter.ToSingle(lampVoltage, 0);

                lampVoltage = new byte[4];
                fs.Read(lampVoltage, 0, 4);
                m.LampOnShutterClosedLampVoltage = BitConverter.ToSingle(lampVoltage, 0);

                lampVoltage = new byte[4];
                fs.Read(lampVoltage, 0, 4);
                m.LampOffShutterOpenLampVoltage = BitConverter.ToSingle(lampVoltage, 0);

                lampVoltage = new byte[4];
                fs.Read(lampVoltage, 0, 4);
                m.LampOffShutterClosedLampVoltage = BitConverter.ToSingle(lampVoltage, 0);

                //saturation
                byte[] saturation = new byte[4];
                fs.Read(saturation, 0, 4);
                m.SaturationLevel = BitConverter.ToSingle(saturation, 0);

             
            }

            //118 and above
            if (m.FileVersion >= 5)
            {
                //temperatures 118+
                byte[] boardTemperatureLampOnShutterOpenBefore = new byte[4];
                // Version 5 and later store seventeen consecutive floats here: board and
                // spectrometer temperatures for eight lamp and shutter states, with one extra
                // float after the first that is read and thrown away.
                fs.Read(boardTemperatureLampOnShutterOpenBefore, 0, 4);
                m.BeforeLampOnShutterOpenBoardTemperature = BitConverter.ToSingle(boardTemperatureLampOnShutterOpenBefore, 0);

                /* Spectrometer CCD Temperature
                 * Not Currently Used
                 */
                byte[] unused2 = new byte[4];
                // Read only to advance the stream past this slot so the following fields stay
                // aligned.
                fs.Read(unused2, 0, 4);

                byte[] spectrometerTempLampOnShutterOpenBefore = new byte[4];
                fs.Read(spectrometerTempLampOnShutterOpenBefore, 0, 4);
                m.BeforeLampOnShutterOpenSpectrometerTemperature = BitConverter.ToSingle(spectrometerTempLampOnShutterOpenBefore, 0);

                byte[] boardTemperatureLampOnShutterClosedBefore = new byte[4];
                fs.Read(boardTemperatureLampOnShutterClosedBefore, 0, 4);
                m.BeforeLampOnShutterClosedBoardTemperature = BitConverter.ToSingle(boardTemperatureLampOnShutterClosedBefore, 0);

                byte[] spectrometerTempLampOnShutterClosedBefore = new byte[4];
                fs.Read(spectrometerTempLampOnShutterClosedBefore, 0, 4);
                m.BeforeLampOnShutterClosedSpectrometerTemperature = BitConverter.ToSingle(spectrometerTempLampOnShutterClosedBefore, 0);

                byte[] boardTempLampStateLampOnShutterOpenBeforeLampTurnedOff = new byte[4];
                fs.Read(boardTempLampStateLampOnShutterOpenBeforeLampTurnedOff, 0, 4);
                m.BeforeLampOffShutterOpenBoardTemperature = BitConverter.ToSingle(boardTempLampStateLampOnShutterOpenBeforeLampTurnedOff, 0);

                byte[] spectrometerTempLampStateLampOnShutterOpenBeforeLampTurnedOff = new byte[4];
                fs.Read(spectrometerTempLampStateLampOnShutterOpenBeforeLampTurnedOff, 0, 4);
                m.BeforeLampOffShutterOpenSpectrometerTemperature  = BitConverter.ToSingle(spectrometerTempLampStateLampOnShutterOpenBeforeLampTurnedOff, 0);

                byte[] boardTempLampStateLampOnShutterClosedBeforeLampTurnedOff = new byte[4];
                fs.Read(boardTempLampStateLampOnShutterClosedBeforeLampTurnedOff, 0, 4);
                m.BeforeLampOffShutterClosedBoardTemperature= BitConverter.ToSingle(boardTempLampStateLampOnShutterClosedBeforeLampTurnedOff, 0);

                byte[] spectrometerTempLampStateLampOnShutterClosedBeforeLampTurnedOff = new byte[4];
                fs.Read(spectrometerTempLampStateLampOnShutterClosedBeforeLampTurnedOff, 0, 4);
                m.BeforeLampOffShutterClosedSpectrometerTemperature = BitConverter.ToSingle(spectrometerTempLampStateLampOnShutterClosedBeforeLampTurnedOff, 0);

                byte[] boardTempLampStateLampOnShutterOpenAfterLampTurnedOn = new byte[4];
                fs.Read(boardTempLampStateLampOnShutterOpenAfterLampTurnedOn, 0, 4);
                m.AfterLampOnShutterOpenBoardTemperature = BitConverter.ToSingle(boardTempLampStateLampOnShutterOpenAfterLampTurnedOn, 0);

                byte[] spectrometerTempLampStateLampOnShutterOpenAfterLampTurnedOn = new byte[4];
                fs.Read(spectrometerTempLampStateLampOnShutterOpenAfterLampTurnedOn, 0, 4);
                m.AfterLampOnShutterOpenSpectrometerTemperature = BitConverter.ToSingle(spectrometerTempLampStateLampOnShutterOpenAfterLampTurnedOn, 0);

                byte[] boardTempLampStateLampOnShutterClosedAfterLampTurnedOn = new byte[4];
                fs.Read(boardTempLampStateLampOnShutterClosedAfterLampTurnedOn, 0, 4);
                m.AfterLampOnShutterClosedBoardTemperature = BitConverter.ToSingle(boardTempLampStateLampOnShutterClosedAfterLampTurnedOn, 0);

                byte[] spectrometerTempLampStateLampOnShutterClosedAfterLampTurnedOn = new byte[4];
                fs.Read(spectrometerTempLampStateLampOnShutterClosedAfterLampTurnedOn, 0, 4);
                m.AfterLampOnShutterClosedSpectrometerTemperature = BitConverter.ToSingle(spectrometerTempLampStateLampOnShutterClosedAfterLampTurnedOn, 0);

                byte[] boardTempLampStateLampOnShutterOpenAfterLampTurnedOff = new byte[4];
                fs.Read(boardTempLampStateLampOnShutterOpenAfterLampTurnedOff, 0, 4);
                m.AfterLampOffShutterOpenBoardTemperature = BitConverter.ToSingle(boardTempLampStateLampOnShutterOpenAfterLampTurnedOff, 0);

                byte[] spectrometerTempLampStateLampOnShutterOpenAfterLampTurnedOff = new byte[4];
                fs.Read(spectrometerTempLampStateLampOnShutterOpenAfterLampTurnedOff, 0, 4);
                m.AfterLampOffShutterOpenSpectrometerTemperature = BitConverter.ToSingle(spectrometerTempLampStateLampOnShutterOpenAfterLampTurnedOff, 0);

                byte[] boardTempLampStateLampOnShutterClosedAfterLampTurnedOff = new byte[4];
                fs.Read(boardTempLampStateLampOnShutterClosedAfterLampTurnedOff, 0, 4);
                m.AfterLampOffShutterClosedBoardTemperature = BitConverter.ToSingle(boardTempLampStateLampOnShutterClosedAfterLampTurnedOff, 0);

                byte[] spectrometerTempLampStateLampOnShutterClosedAfterLampTurnedOff = new byte[4];
                fs.Read(spectrometerTempLampStateLampOnShutterClosedAfterLampTurnedOff, 0, 4);
                m.AfterLampOffShutterClosedSpectrometerTemperature = BitConverter.ToSingle(spectrometerTempLampStateLampOnShutterClosedAfterLampTurnedOff, 0);

                //192-
                if (m.FileVersion < 6)
                {
                    // Exactly version 5 stores a saturation level in this slot, while version 6
                    // and later store a lamp voltage signal-to-noise value in the same four bytes.
                    byte[] saturation = new byte[4];
                    fs.Read(saturation, 0, 4);
                    m.SaturationLevel = BitConverter.ToSingle(saturation, 0);
                }
                else
                {
                    byte[] SNR = new byte[4];
                    fs.Read(SNR, 0, 4);
                    m.LampVoltageSNR = BitConverter.ToSingle(SNR, 0);                            
                }
            }

            /* Lamp Stability
            * True: no unexpected oscillations
            * False: Unexpected lamp oscillations
            */            
            m.LampStability = (byte)fs.ReadByte();

            // A software version length of 0, or -1 at end of stream, skips the read and leaves
            // SoftwareVersion unset here.
            int softwareVersionLen = fs.ReadByte();
            if (softwareVersionLen > 0)
            {
                byte[] softwareVersionData = new byte[softwareVersionLen];
                fs.Read(softwareVersionData, 0, softwareVersionLen);
                m.SoftwareVersion = Encoding.UTF8.GetString(softwareVersionData);
            }

            // Casting ReadByte's -1 at end of stream to byte gives 255, so a truncated record
            // still yields a value here and in LampStability above rather than throwing.
            m.HardwareVersion = (byte)fs.ReadByte();

            //199-
            if (m.FileVersion >= 6)
            {
                //Zero Level
                byte[] zeroLevelCounts = new byte[4];
                // Version 6 and later add a zero level, then for shutter open and shutter closed
                // in turn: slope, R2, a count byte and that many pairs of max-count and
                // integration-time floats.
                fs.Read(zeroLevelCounts, 0, 4);
                m.ZeroLevel = BitConverter.ToSingle(zeroLevelCounts, 0);

                /*
                 * Hunt 
                 * -----
                 * IntTime - hunt integration time (int)
                 * Max Counts - hunt max counts (int)               
                 */
                byte[] maxCounts = new byte[4];  //hunt max counts
                // These two buffers are shared by both hunt loops; each pair is decoded before the
                // next read replaces it.
                byte[] intTime = new byte[4];    //hunt integration time

                //shutter open hunt
                byte[] openHuntSlope = new byte[4];
                fs.Read(openHuntSlope, 0, 4);
                m.ShutterOpenSlope = BitConverter.ToSingle(openHuntSlope, 0);

                byte[] openHuntR2 = new byte[4];
                fs.Read(openHuntR2, 0, 4);
                m.ShutterOpenSlopeR2 = BitConverter.ToSingle(openHuntR2, 0);

                //hunt shutter open int
                int count = (byte)fs.ReadByte();                
                // The count comes from a byte cast, so -1 at end of stream becomes 255 iterations
                // of reads that return no data.
                for (int i = 0; i < count; i++)
                {
                    fs.Read(maxCounts, 0, 4);     //hunt max counts
                    fs.Read(intTime, 0, 4);        //hunt integration time
                    // Values are appended as comma-terminated text in read order, so the string
                    // always ends with a comma. Example: pairs (40000, 10) and (50000, 20) give
                    // "10,20," for times and "4000,5000," for counts after the division by 10.
                    m.ShutterOpenAutomaticIntegrationHuntIntTimes += BitConverter.ToSingle(intTime, 0).ToString() + ",";
                    //for >=file version 212, the counts are written as floats, this required a 10.0 multiplier, so we
                    //remove it here.
                    m.ShutterOpenAutomaticIntegrationHuntMaxCounts += ((BitConverter.ToSingle(maxCounts, 0)/10.0f).ToString() + ",");                    
                }
                
                //shutter closed hunt
                byte[] closedHuntSlope = new byte[4];
                fs.Read(closedHuntSlope, 0, 4);
                m.ShutterClosedSlope = BitConverter.ToSingle(closedHuntSlope, 0);

                byte[] closedHuntR2 = new byte[4];
                fs.Read(closedHuntR2, 0, 4);
                m.ShutterClosedSlopeR2 = BitConverter.ToSingle(closedHuntR2, 0);

                //hunt shutter closed
                int count2 = (byte)fs.ReadByte();
                for (int i = 0; i < count2; i++)
                {
                    fs.Read(maxCounts, 0, 4);     //hunt max counts
                    fs.Read(intTime, 0, 4);        //hunt integration time
                    // The shutter-closed strings are built the same way as the shutter-open ones,
                    // with the same division of max counts by 10.
                    m.ShutterClosedAutomaticIntegrationHuntIntTimes += BitConverter.ToSingle(intTime, 0).ToString() + ",";
                    //for >=file version 212, the counts are written as floats, this required a 10.0 multiplier, so we
                    //remove it here.
                    m.ShutterClosedAutomaticIntegrationHuntMaxCounts += ((BitConverter.ToSingle(maxCounts, 0)/10.0f).ToString() + ",");
                }
            }

            //macro name / values
            List<string> macroNameStrings = new List<string>();
            // Macro entries are a count byte, then per entry a 16-bit name length and UTF-8 name,
            // followed by a 16-bit value length and UTF-8 value.
            List<string> macroValueStrings = new List<string>();
            byte[] temp16Bit = new byte[2];
            // A byte cast here means -1 at end of stream becomes 255 entries; each length read
            // from a zero-filled buffer is 0 and yields empty strings.
            byte tempCount = (byte)fs.ReadByte();
            for (int i = 0; i < tempCount; i++)
            {
                fs.Read(temp16Bit, 0, temp16Bit.Length);
                ushort macroName3Len = BitConverter.ToUInt16(temp16Bit, 0);
                byte[] macroName3Data = new byte[macroName3Len];
                fs.Read(macroName3Data, 0, macroName3Data.Length);
                macroNameStrings.Add(Encoding.UTF8.GetString(macroName3Data));

                fs.Read(temp16Bit, 0, temp16Bit.Length);
                ushort macroValue3Len = BitConverter.ToUInt16(temp16Bit, 0);
                byte[] macroValue3Data = new byte[macroValue3Len];
                fs.Read(macroValue3Data, 0, macroValue3Data.Length);
                macroValueStrings.Add(Encoding.UTF8.GetString(macroValue3Data));
            }

            // Names and values come from the same loop, so the two arrays always have equal length
            // and matching indices.
            m.ModelMacroNames = macroNameStrings.ToArray();
            m.ModelMacroValues = macroValueStrings.ToArray();

            //points to x axis, we use this in the UI
            m.NativeWavelengths = new float[SPECTROMETER_PIXEL_COUNT];
            // Unlike the static spectrometerWavelengths table, these 256 wavelengths are computed
            // from this measurement's own C0 to C5, so later loads do not change them.
            for (int i = 0; i < SPECTROMETER_PIXEL_COUNT; i++)
            {
                m.NativeWavelengths[i] = pixelWavelength(i, m);
            }
            return m;
        }

        /// <summary>
        /// based on a measurement
        /// </summary>
        /// <param name="aPixel"></param>
        /// <param name="aMeasurement"></param>
        /// <returns></returns>
        /// calc pixelWavelength based on a measurement
        private static float pixelWavelength(float aPixel, Measurement aMeasurement)
        {
            // Same two polynomial forms as pixelWavelength(int), chosen by whether C4 + C5 is
            // exactly zero, but reading the coefficients from the given measurement instead of the
            // static fields; the int pixel index is passed in as a float.
            if ((aMeasurement.C5 + aMeasurement.C4) == 0)//we use a different equation dependent on this condition
            {
                return (float)(aMeasurement.C0 + (float)(aMeasurement.C1 * aPixel) + (float)(aMeasurement.C2 * Math.Pow(aPixel, 2)) + (float)(aMeasurement.C3 * Math.Pow(aPixel, 3)));
            }
            else
            {
                return (float)(aMeasurement.C0 + (float)(aMeasurement.C1 * (aPixel + 1)) + (float)(aMeasurement.C2 * Math.Pow((aPixel + 1), 2)) + (float)(aMeasurement.C3 * Math.Pow((aPixel + 1), 3))
            + (float)(aMeasurement.C4 * (Math.Pow((aPixel + 1), 4))) + (float)(aMeasurement.C5 * (Math.Pow((aPixel + 1), 5))));
            }
        }


        ////////////////////////////////////////////////////////////

        public static void Export(string aOutputFileName, int aSpectraID, string[] aFiles)
        {
            // aSpectraID selects the output: 0 or above writes one spectrum per file, -1 a
            // detailed info row, -2 a generic info row. The first file sets the header, then each
            // file adds its rows. Any exception is printed to the console and the writer is
            // closed, leaving whatever was written so far; an empty aFiles throws at aFiles[0]
            // before the output file is created.
            FileStream fs = null;
            try
            {
                // Only the first file's version decides which optional header columns appear; the
                // other files are not checked here.
                int fileVersion = DetectVersion(aFiles[0]);
                fs = File.Create(aOutputFileName);
                streamWriter = new StreamWriter(fs);

                // The header's wavelength labels use the first file's calibration, while
                // ExportData reloads calibration for each file before writing its row.
                LoadLinearInterpolationData(aFiles[0]);

                if (aSpectraID >= 0)//export data
                {
                    //header
                    streamWriter.Write(getSpectraName(aSpectraID) + ",");
                    streamWriter.Write("Timestamp,");
                    streamWriter.Write("Model,");
                    streamWriter.Write("Shutter Open Integration Time,");
                    streamWriter.Write("Shutter Closed Integration Time,");
                    // Ids below 5 get 256 pixel-wavelength labels from the first file's
                    // coefficients, comma-separated with a line break after the last.
                    if (aSpectraID < 5)
                    {
                        for (int i = 0; i < spectrometerWavelengths.Length; i++)
                        {
                            streamWriter.Write(spectrometerWavelengths[i].ToString());
                            if (i != (spectrometerWavelengths.Length - 1))
                            {
                                streamWriter.Write(",");
                            }
                            else
                            {
                                streamWriter.Write("\r\n");
                            }
                        }
                    }
                    else
                    {
                        streamWriter.Write("C0,");
                        streamWriter.Write("C1,");
                        streamWriter.Write("C2,");
                        streamWriter.Write("C3,");
                        streamWriter.Write("C4,");
                        streamWriter.Write("C5,");

                        // Integer division by the 3-unit spacing. Example: interpolated
                        // wavelengths from 300 to 600 give leftPad (300 - 285) / 3 = 5, labelled
                        // 285, 288, 291, 294, 297, and rightPad (1200 - 600) / 3 = 200. A first
                        // wavelength below 285 makes leftPad zero or negative, and the left loop
                        // then writes nothing.
                        int leftPad = (interpolatedWavelengths[0] - 285) / 3;
                        int rightPad = (1200 - interpolatedWavelengths[interpolatedWavelengths.Length - 1]) / 3;

                        for (int i = 0; i < leftPad; i++)
                        {
                            streamWriter.Write((285 + 3 * i) + ",");
                        }
                        for (int i = 0; i < interpolatedWavelengths.Length; i++)
                        {
                            streamWriter.Write(interpolatedWavelengths[i].ToString() + ",");
                        }

                        // Starting at 1 and stopping at rightPad - 1 places the first label one
                        // step past the last wavelength; with the example above this writes 603
                        // through 1197, 199 labels, matching the zeros ExportData appends.
                        for (int i = 1; i <= (rightPad - 1); i++)
                        {
                            streamWriter.Write((interpolatedWavelengths[interpolatedWavelengths.Length - 1] + 3 * i) + ",");
                        }
                        streamWriter.Write("\r\n");
                    }
                }
                else if (aSpectraID == -2)
                {
                    //generic info file
                    streamWriter.Write("Filename,");
                    // The generic header has thirteen columns; ExportData fills two groups of
                    // model name, value and fit, padding with N/A when fewer models exist.
                    streamWriter.Write("Timestamp,");
                    streamWriter.Write("Model,");
                    streamWriter.Write("Name 1,");
                    streamWriter.Write("Value 1,");
                    streamWriter.Write("Model Fit 1,");
                    streamWriter.Write("Name 2,");
                    streamWriter.Write("Value 2,");
                    streamWriter.Write("Model Fit 2,");
                    streamWriter.Write("Lot,");
                    streamWriter.Write("Sample,");
                    streamWriter.Write("Latitude,");
                    streamWriter.Write("Longitude");
                    streamWriter.Write("\r\n");

                }
                else if (aSpectraID == -1)
                {
                    //detailed info file
                    streamWriter.Write("Filename,");
                    // The detailed header adds integration times, fix quality, lamp age, battery,
                    // voltage, scan, saturation and stability columns, with optional temperature
                    // columns depending on the first file's version.
                    streamWriter.Write("Timestamp,");
                    streamWriter.Write("Model,");
                    streamWriter.Write("Shutter Open Integration Time,");
                    streamWriter.Write("Shutter Closed Integration Time,");
                    streamWriter.Write("Name 1,");
                    streamWriter.Write("Value 1,");
                    streamWriter.Write("Model Fit 1,");
                    streamWriter.Write("Name 2,");
                    streamWriter.Write("Value 2,");
                    streamWriter.Write("Model Fit 2,");
                    streamWriter.Write("Lot,");
                    streamWriter.Write("Sample,");
                    streamWriter.Write("Latitude,");
                    streamWriter.Write("Longitude,");
                    streamWriter.Write("HDOP,");
                    streamWriter.Write("Lamp Age (seconds),");
                    streamWriter.Write("Battery Level Calculated,");
                    streamWriter.Write("Battery Level Raw,");
                    streamWriter.Write("Lamp Voltage After Turning On,");
                    streamWriter.Write("Lamp Voltage Before Turning Off,");

                    //v4 and below
                    if (fileVersion < 5)
                    {
                        streamWriter.Write("Raw Board Temperature,");
                        streamWriter.Write("Calculated Board Temperature,");
                    }

                    streamWriter.Write("Scans To Average,");

                    streamWriter.Write("Spectrometer Saturation Level,");


                    //v5 and above
                    if (fileVersion >= 5)
                    {
                        streamWriter.Write("Before Lamp On Shutter Open Board Temperature,");
                        streamWriter.Write("Before Lamp On Shutter Open Spectrometer Temperature,");
                        streamWriter.Write("Before Lamp On Shutter Closed Board Temperature,");
                        streamWriter.Write("Before Lamp On Shutter Closed Spectrometer Temperature,");
                        streamWriter.Write("Before Lamp Off Shutter Open Board Temperature,");
                        streamWriter.Write("Before Lamp Off Shutter Open Spectrometer Temperature,");
                        streamWriter.Write("Before Lamp Off Shutter Closed Board Temperature,");
                        streamWriter.Write("Before Lamp Off Shutter Closed Spectrometer Temperature,");
                        streamWriter.Write("After Lamp On Shutter Open Board Temperature,");
                        streamWriter.Write("After Lamp On Shutter Open Spectrometer Temperature,");
                        streamWriter.Write("After Lamp On Shutter Closed Board Temperature,");
                        streamWriter.Write("After Lamp On Shutter Closed Spectrometer Temperature,");
                        streamWriter.Write("After Lamp Off Shutter Open Board Temperature,");
                        streamWriter.Write("After Lamp Off Shutter Open Spectrometer Temperature,");
                        streamWriter.Write("After Lamp Off Shutter Closed Board Temperature,");
                        streamWriter.Write("After Lamp Off Shutter Closed Spectrometer Temperature,");
                    }
                    streamWriter.Write("Lamp Stability");
                    streamWriter.Write("\r\n");
                }
                // Each file is opened separately inside ExportData; a failure in any file stops
                // the loop and goes to the catch below.
                foreach (string file in aFiles)
                {
                    ExportData(file, aSpectraID);
                }
                // The writer is flushed before the underlying stream so its buffered text reaches
                // the file before the stream is closed.
                streamWriter.Flush();
                fs.Flush();
                fs.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception encountered: " + e.ToString());
                if (fs != null)
                {
                    // Closing the StreamWriter also closes the FileStream it wraps.
                    streamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Used to determine which spectra to save
        /// </summary>
        /// <param name="aSpectraToSave">-2 generic info file, -1 detailed info, 0-11 spectra</param>
        private static void ExportData(string aFilename, int aSpectraToSave)
        {
            // Reloads the static calibration from this file, so the interpolated block length and
            // the coefficient cells written below come from this file, then rewinds to read its
            // header. Only version 3 records produce output; any other version writes nothing for
            // this file, not even a line break.
            FileStream fs = File.Open(aFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
            LoadLinearInterpolationData(fs, 0);
            fs.Seek(0, SeekOrigin.Begin);

            int dataVersion = fs.ReadByte();
            if (dataVersion == 3)
            {
                byte[] timestamp = new byte[8];
                fs.Read(timestamp, 0, 8);

                int modelNameLength = fs.ReadByte();
                byte[] modelNameData = new byte[modelNameLength];
                fs.Read(modelNameData, 0, modelNameLength);
                string modelName = System.Text.Encoding.UTF8.GetString(modelNameData);
                // The first cell of every row is the file name without directory.
                streamWriter.Write(Path.GetFileName(aFilename) + ",");

                long longValue = 0;
                DateTime dt = new DateTime();
                try
                {
                    // Same tick conversion as LoadMeasurement, but the upper bound is the current
                    // UTC time; a time outside the window, or one DateTime rejects, is replaced by
                    // the file's last write time.
                    longValue = BitConverter.ToInt64(timestamp, 0);
                    longValue += DateTime.Parse("01/01/1601 00:00:00").Ticks;
                    dt = new DateTime(longValue);
                    if ((dt.Ticks < new DateTime(2012, 1, 1).Ticks) || (dt.Ticks > DateTime.UtcNow.Ticks))
                    {
                        throw new Exception("Error!");
                    }
                    streamWriter.Write(dt.ToString() + ",");
                }
                catch
                {
                    streamWriter.Write(new FileInfo(aFilename).LastWriteTime.ToString() + ",");
                }

                streamWriter.Write(modelName + ",");

                byte[] t = new byte[2];
                fs.Read(t, 0, 2);
                // Integration times are written unscaled for the detailed row and for spectra rows
                // (ids -1 and above) and left out of the generic row.
                UInt16 shutterOpenIntegrationTime = BitConverter.ToUInt16(t, 0);
                if (aSpectraToSave >= -1)
                    streamWriter.Write(shutterOpenIntegrationTime.ToString() + ",");

                byte[] t2 = new byte[2];
                fs.Read(t2, 0, 2);
                UInt16 shutterClosedIntegrationTime = BitConverter.ToUInt16(t2, 0);
                if (aSpectraToSave >= -1)
                    streamWriter.Write(shutterClosedIntegrationTime + ",");

                //first wavelength and wavelength count
                fs.Seek(4, SeekOrigin.Current);

                //C0 to C3
                fs.Seek(16, SeekOrigin.Current);

                //do the models
                if (aSpectraToSave < 0)
                {
                    //spectra
                    fs.Seek(SPECTROMETER_PIXEL_COUNT * 4 * 5, SeekOrigin.Current);

                    //interpolated spectra                    
                    fs.Seek(sizeof(float) * interpolatedWavelengths.Length * 3, SeekOrigin.Current);

                    // Before this point the stream skipped 4 bytes of first wavelength and count
                    // and 16 bytes of C0 to C3, then 5 raw blocks of 256 floats (5120 bytes) and
                    // three interpolated blocks. Example: 100 interpolated wavelengths make those
                    // three blocks 1200 bytes.
                    int count = fs.ReadByte();
                    // Each model writes name, value and fit. A count of 0 adds six N/A cells and a
                    // count of 1 adds three, so rows with up to two models fill the header's two
                    // model groups.
                    for (int i = 0; i < count; i++)
                    {
                        try
                        {
                            // An exception in this block writes three NaN cells for the model in
                            // place of the missing values.
                            int nameLength = fs.ReadByte();

                            byte[] nameData = new byte[nameLength];
                            fs.Read(nameData, 0, nameLength);
                            streamWriter.Write(System.Text.Encoding.ASCII.GetChars(nameData, 0, nameLength));
                            streamWriter.Write(",");

                            byte[] newData2 = new byte[4];
                            fs.Read(newData2, 0, 4);
                            streamWriter.Write(BitConverter.ToSingle(newData2, 0));
                            streamWriter.Write(",");

                            fs.Read(newData2, 0, 4);
                            streamWriter.Write(BitConverter.ToSingle(newData2, 0));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex) { streamWriter.Write("NaN,NaN,NaN,"); }
                    }
                    if (count == 0)
                    {
                        streamWriter.Write("N/A,N/A,N/A,N/A,N/A,N/A,");
                    }
                    if (count == 1)
                    {
                        streamWriter.Write("N/A,N/A,N/A,");
                    }

                    // Lot, sample, latitude and longitude are written for both info rows; the fix
                    // quality is always read but written only for the detailed row.
                    byte[] lotNumber = new byte[2];
                    fs.Read(lotNumber, 0, 2);
                    streamWriter.Write(BitConverter.ToUInt16(lotNumber, 0));
                    streamWriter.Write(",");

                    byte[] sampleNumber = new byte[2];
                    fs.Read(sampleNumber, 0, 2);
                    streamWriter.Write(BitConverter.ToUInt16(sampleNumber, 0));
                    streamWriter.Write(",");
                    byte[] latitude = new byte[4];
                    fs.Read(latitude, 0, 4);
                    streamWriter.Write(((double)BitConverter.ToSingle(latitude, 0)).ToString("0.0000000"));
                    streamWriter.Write(",");
                    byte[] longitude = new byte[4];
                    fs.Read(longitude, 0, 4);
                    streamWriter.Write(((double)BitConverter.ToSingle(longitude, 0)).ToString("0.0000000"));
                    streamWriter.Write(",");
                    byte[] fix = new byte[4];
                    fs.Read(fix, 0, 4);

                    // Inside the negative-id branch this test is true only for id -1, the detailed
                    // row.
                    if (aSpectraToSave >= -1)//detailed information file
                    {
                        streamWriter.Write(((double)BitConverter.ToSingle(fix, 0)).ToString("0.0000000"));

                        streamWriter.Write(",");

                        try
                        {
                            // Each detailed field sits in its own try, so a failure writes NaN for
                            // that field and moves on to the next.
                            byte[] lampAge = new byte[4];
                            fs.Read(lampAge, 0, 4);
                            streamWriter.Write(BitConverter.ToInt32(lampAge, 0));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                      

                        try
                        {
                            byte[] batteryCalculated = new byte[4];
                            fs.Read(batteryCalculated, 0, 4);
                            streamWriter.Write((BitConverter.ToSingle(batteryCalculated, 0)).ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        // These four bytes are read now but written only later, after two more
                        // floats have been read and written.
                        byte[] batteryRaw = new byte[4];// no support for this in older file versions.                        
                        try
                        {                           
                            fs.Read(batteryRaw, 0, 4);
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        float rawBatt = 0.0f;
                        float calcBatt = 0.0f;
                        try
                        {
                            // The next two floats are decoded and written in read order with five
                            // decimals, before the held bytes from above.
                            byte[] battery = new byte[4];
                            fs.Read(battery, 0, 4);
                            calcBatt = BitConverter.ToSingle(battery, 0);
                            streamWriter.Write(calcBatt.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }
                        try
                        {

                            byte[] battery = new byte[4];
                            fs.Read(battery, 0, 4);
                            rawBatt = BitConverter.ToSingle(battery, 0);
                            streamWriter.Write(rawBatt.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }
                        try
                        {                            
                            streamWriter.Write((BitConverter.ToSingle(batteryRaw, 0)).ToString("0.00000"));                            
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        try
                        {
                            // One more float is read and written here, also with five decimals,
                            // before the scan count.
                            byte[] battery = new byte[4];
                            fs.Read(battery, 0, 4);
                            float temp2;
                            temp2 = BitConverter.ToSingle(battery, 0);
                            streamWriter.Write(temp2.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }
                        try
                        {
                            byte[] scansToAverage = new byte[2];
                            fs.Read(scansToAverage, 0, 2);
                            // Example: a stored 0 is written as 1, while 8 is written as 8; only
                            // the written value changes.
                            ushort sta = BitConverter.ToUInt16(scansToAverage, 0);
                            //prevent 0 div/zero, some file versions set the scans to average value to zero,
                            //so we bump it to 1, if it's 0.                            
                            if (sta == 0)
                            {
                                sta = 1;
                            }
                            streamWriter.Write(sta.ToString("0"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        // The same buffer and float serve six consecutive float fields, each
                        // written with five decimals.
                        byte[] zVoltage = new byte[4];
                        float temp = 0.0f;

                        try
                        {
                            fs.Read(zVoltage, 0, 4);
                            temp = BitConverter.ToSingle(zVoltage, 0);                            
                            streamWriter.Write(temp.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        try
                        {
                            fs.Read(zVoltage, 0, 4);
                            temp = BitConverter.ToSingle(zVoltage, 0);                           
                            streamWriter.Write(temp.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        try
                        {
                            fs.Read(zVoltage, 0, 4);
                            temp = BitConverter.ToSingle(zVoltage, 0);                            
                            streamWriter.Write(temp.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        try
                        {
                            fs.Read(zVoltage, 0, 4);
                            temp = BitConverter.ToSingle(zVoltage, 0);
                            streamWriter.Write(temp.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        try
                        {
                            fs.Read(zVoltage, 0, 4);
                            temp = BitConverter.ToSingle(zVoltage, 0);
                            streamWriter.Write(temp.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        try
                        {
                            fs.Read(zVoltage, 0, 4);
                            temp = BitConverter.ToSingle(zVoltage, 0);
                            streamWriter.Write(temp.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }
                        // Saturation is the last float field in this row, also written with five
                        // decimals.
                        byte[] saturation = new byte[4];
                        try
                        {
                            fs.Read(saturation, 0, 4);
                            float temp2 = BitConverter.ToSingle(saturation, 0);                            
                            streamWriter.Write(temp2.ToString("0.00000"));
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }

                        //Lamp Stability
                        try
                        {
                            // A stability byte of 0 is written as "Error"; any other value,
                            // including -1 at end of stream, is written as "OK".
                            streamWriter.Write((fs.ReadByte() == 0) ? "Error" : "OK");
                            streamWriter.Write(",");
                        }
                        catch (Exception ex)
                        {
                            streamWriter.Write("NaN,");
                        }
                    }
                    // Generic and detailed rows both end with a line break here.
                    streamWriter.Write("\r\n");
                }
                else
                {
                    // Spectra rows: the stream is positioned at the requested block, that block is
                    // read, and it is written as one row after the header fields above.
                    byte[] buffer = new byte[4];

                    // Id 9 skips the five raw blocks and one interpolated block, landing on the
                    // second interpolated block, which LoadMeasurement stores as the second
                    // derivative.
                    if (aSpectraToSave == (int)ScanTypes.Interpolated2ndDerivativeAbsorbanceSpectra)
                    {
                        // RAW .. 8Bit + interpolated
                        fs.Seek(SPECTROMETER_PIXEL_COUNT * 4 * 5, SeekOrigin.Current);
                        fs.Seek(sizeof(float) * interpolatedWavelengths.Length, SeekOrigin.Current);
                    }
                    else if (aSpectraToSave == (int)ScanTypes.Interpolated1stDerivativeAbsorbanceSpectra)
                    {
                        // RAW .. 8Bit + interpolated x2
                        fs.Seek(SPECTROMETER_PIXEL_COUNT * 4 * 5, SeekOrigin.Current);
                        // Id 8 skips two interpolated blocks and lands on the third, which
                        // LoadMeasurement stores as the first derivative.
                        fs.Seek(sizeof(float) * interpolatedWavelengths.Length * 2, SeekOrigin.Current);
                    }
                    else if (aSpectraToSave == (int)ScanTypes.InterpolatedAbsorbanceSpectra)
                    {
                        // RAW .. 8Bit, the absorbance comes first of the interpolated
                        fs.Seek(SPECTROMETER_PIXEL_COUNT * 4 * 5, SeekOrigin.Current);
                    }
                    else
                    {
                        // For other ids the skip is 1024 bytes per id. Example: id 2 skips 2048
                        // bytes and reads the third 256-float block, which LoadMeasurement stores
                        // as the lamp off shutter closed spectrum.
                        fs.Seek(1024 * aSpectraToSave, SeekOrigin.Current);
                    }

                    // Ids 5 and above read an interpolated-length block; lower ids read 256
                    // floats.
                    int len32bit = SPECTROMETER_PIXEL_COUNT;
                    if (aSpectraToSave >= 5)//interpolated
                        len32bit = interpolatedWavelengths.Length;

                    float[] data = new float[len32bit]; //256
                    for (int i = 0; i < data.Length; i++)
                    {
                        fs.Read(buffer, 0, 4);
                        data[i] = BitConverter.ToSingle(buffer, 0);
                    }

                    if (aSpectraToSave >= 5)
                    {
                        // The coefficients come from this file's calibration pass; for a version 3
                        // record C4 and C5 are the fixed values set by
                        // LoadLinearInterpolationData.
                        streamWriter.Write(C0.ToString("F8") + ",");
                        streamWriter.Write(C1.ToString("F8") + ",");
                        streamWriter.Write(C2.ToString("F8") + ",");
                        streamWriter.Write(C3.ToString("F8") + ",");
                        streamWriter.Write(C4.ToString("F8") + ",");
                        streamWriter.Write(C5.ToString("F8") + ",");

                        //293 to 1200 is our wavelength domain, we need to pad before and after, just need to observe the maximums and setup
                        //lengths...        
                        //left pad with 0's for now..
                        int leftPad = (interpolatedWavelengths[0] - 285) / 3;
                        // Same padding arithmetic as Export's header, so the leading and trailing
                        // zeros line up with the padded wavelength labels; with wavelengths 300 to
                        // 600 that is 5 leading and 199 trailing zeros.
                        int rightPad = (1200 - interpolatedWavelengths[interpolatedWavelengths.Length - 1]) / 3;

                        for (int i = 0; i < leftPad; i++)
                        {
                            streamWriter.Write("0,");
                        }
                        for (int i = 0; i < data.Length; i++)
                        {
                            streamWriter.Write(data[i].ToString());
                            streamWriter.Write(",");
                        }

                        //and fill right out with 0's.        
                        for (int i = 1; i <= (rightPad - 1); i++)
                        {
                            streamWriter.Write("0,");
                        }
                        streamWriter.Write("\r\n");

                    }
                    else
                    {
                        // Raw rows write the 256 values comma-separated and end with a line break
                        // instead of a trailing comma.
                        for (int i = 0; i < data.Length; i++)
                        {
                            streamWriter.Write(data[i].ToString());
                            if (i != (data.Length - 1))
                            {
                                streamWriter.Write(",");
                            }
                            else
                            {
                                streamWriter.Write("\r\n");
                            }
                        }
                    }
                }
            }
            // Closes this input file; an exception earlier in the method skips this and propagates
            // to Export's catch.
            fs.Flush();
            fs.Close();
        }
    }
}
