/*
 * Checks how MeasurementDataUtils reads measurement files of each layout version and exports them
 * as CSV. Each test writes a temporary file with MeasurementFileWriter, whose float arrays each
 * hold an offset plus the index, then loads or exports it. The asserted values can each come from
 * only one place in the file, so a field read out of order shows up as a wrong number. The version
 * tests cover the branches where the written layout changes: 4, 5 to 8, 9 and 254.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DeviceDataLibrary;
using Xunit;

namespace DataViewer.Tests
{
    public class MeasurementDataUtilsTests
    {
        /// <summary>
        /// These are the C4 and C5 the loader gives when a file stores only four coefficients, as
        /// versions 4 and 254 do here; they differ from the writer's 2e-8 and -4e-11, so a match
        /// shows they were not read from the file.
        /// </summary>
        private const float AssumedC4 = 2.9180583e-08f;
        private const float AssumedC5 = -4.6761487e-11f;

        /// <summary>
        /// Writes the configured file to a fresh temporary path and loads it back, the shared setup
        /// of the single-file version tests.
        /// </summary>
        private static Measurement Load(MeasurementFileWriter aWriter)
        {
            string file = Path.GetTempFileName();
            aWriter.Write(file);
            return MeasurementDataUtils.LoadMeasurement(file);
        }

        [Fact]
        public void LoadMeasurements_ReadsVersion9File()
        {
            string file = Path.GetTempFileName();
            new MeasurementFileWriter().Write(file);

            // The second path does not exist; the list still holds an entry for it, null, at the
            // same position.
            List<Measurement> loaded = MeasurementDataUtils.LoadMeasurements(new[] { file, file + ".missing" });
            Measurement m = loaded[0];

            // Only the file name is kept, not the directory.
            Assert.Equal(Path.GetFileName(file), m.Filename);
            Assert.Equal("Wheat", m.ModelName);
            Assert.Equal(new DateTime(2016, 5, 4, 3, 2, 1), m.CreatedDateTime);
            // The writer stores 1200 and 800, so a version 9 file loads its integration times as a
            // tenth of the stored value.
            Assert.Equal(120f, m.ShutterOpenIntegrationTime);
            Assert.Equal(80f, m.ShutterClosedIntegrationTime);
            Assert.Equal(30, m.InterpolatedWavelengths.Length);
            Assert.Equal(new[] { 300, 303 }, m.InterpolatedWavelengths.Take(2));
            Assert.Equal(256, m.NativeWavelengths.Length);
            // Native wavelengths number pixels from 1, so index 0 is pixel 1, giving 301 + 3 +
            // 2e-8 − 4e-11; index 255 is pixel 256, whose large powers leave only one reliable
            // decimal in float.
            Assert.Equal(301 + 3 + 2e-8 - 4e-11, m.NativeWavelengths[0], 3);
            Assert.Equal(301 + 3 * 256 + 2e-8 * Math.Pow(256, 4) - 4e-11 * Math.Pow(256, 5), m.NativeWavelengths[255], 1);
            // The four raw arrays start at 1000, 2000, 3000 and 4000, so a value of 2000 places
            // the lamp-on shutter-open spectra second.
            Assert.Equal(2000f, m.LampOnShutterOpenSpectra[0]);
            // From version 9 the 256-float array is read as reflectance itself, so index 1 gives
            // 1.
            Assert.Equal(1f, m.ReflectanceSpectra[1]);
            Assert.Equal(MeasurementFileWriter.Values(0.25f, 30), m.AbsorbanceSpectra);
            Assert.Equal(-100f, m.SecondDerivativeSpectra[0]);
            Assert.Equal(-300f, m.TransformMacroSpectra[0]);
            Assert.Equal(new[] { "Protein", "Moisture" }, m.ModelPredictionNames);
            Assert.Equal(new[] { 10f, 20f }, m.ModelPredictionValues);
            // Each prediction writes 900, 901, 902 and 903 as wavelength and coefficient pairs, so
            // its wavelengths are 900 and 902.
            Assert.Equal(new[] { 900f, 902f }, m.ModelWavelengths[1]);
            // With four floats per prediction from version 8, the first prediction writes 20 to 23
            // and the second 40 to 43; the last of each is its correction coefficient.
            Assert.Equal(new[] { 23f, 43f }, m.PredictionCorrectionCoefficients);
            Assert.Equal(7, m.LotNumber);
            Assert.Equal("2.1", m.SoftwareVersion);
            // The open hunt list holds one entry, 5000 and 12, and only the 12 is kept, as text
            // followed by a comma.
            Assert.Equal("12,", m.ShutterOpenAutomaticIntegrationHuntIntTimes);
            Assert.Equal(new[] { "Tray" }, m.ModelMacroNames);
            Assert.Equal(new[] { "A1" }, m.ModelMacroValues);
            Assert.Null(loaded[1]);
        }

        [Fact]
        public void LoadMeasurement_Version4AssumesC4C5AndReadsBoardTemperatures()
        {
            Measurement m = Load(new MeasurementFileWriter { Version = 4 });

            Assert.Equal(AssumedC4, m.C4);
            Assert.Equal(AssumedC5, m.C5);
            Assert.Equal(120f, m.ShutterOpenIntegrationTime);
            // Up to version 4 the second battery float, 61, is the raw board temperature, and the
            // third lamp voltage float, 72, is the calculated one.
            Assert.Equal(61f, m.TemperatureRaw);
            Assert.Equal(72f, m.TemperatureCalculated);
            Assert.Equal(80f, m.LampOnShutterOpenLampVoltage);
            // Saturation is the fifth of the five floats starting at 80.
            Assert.Equal(84f, m.SaturationLevel);
            // Before version 9 the stored array is absorbance, so index 1, with absorbance 1,
            // becomes reflectance 10^-1 = 0.1.
            Assert.Equal(0.1f, m.ReflectanceSpectra[1], 5);
            Assert.Empty(m.NormalizedShutterOpenSpectra);
            Assert.Equal(new[] { "A1" }, m.ModelMacroValues);
        }

        [Theory]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        public void LoadMeasurement_Versions5To8ReadWhatTheirVersionHolds(byte aVersion)
        {
            Measurement m = Load(new MeasurementFileWriter { Version = aVersion });

            Assert.Equal(2e-8f, m.C4);
            Assert.Equal(-4e-11f, m.C5);
            Assert.Equal(120f, m.ShutterOpenIntegrationTime);
            Assert.Equal(61f, m.BatteryLevelRaw);
            Assert.Equal(96f, m.AfterLampOffShutterClosedSpectrometerTemperature);
            // In the 18 floats from 80, the last one, 97, is saturation before version 6 and lamp
            // voltage SNR from version 6 on; the 96 just before it is the spectrometer temperature
            // after lamp off.
            Assert.Equal(aVersion < 6 ? 97f : 0f, m.SaturationLevel);
            Assert.Equal(aVersion >= 6 ? 97f : 0f, m.LampVoltageSNR);
            Assert.Equal(aVersion >= 6 ? 90f : 0f, m.ZeroLevel);
            // Version 7 adds eight 256-float arrays starting at 10000, 20000 and so on, with the
            // normalized shutter-open spectra second; before version 7 the array is empty, and
            // DefaultIfEmpty turns that into -1.
            Assert.Equal(aVersion >= 7 ? 20000f : -1f, m.NormalizedShutterOpenSpectra.DefaultIfEmpty(-1f).First());
            // Correction coefficients appear from version 8, one per prediction.
            Assert.Equal(aVersion >= 8 ? 2 : 0, m.PredictionCorrectionCoefficients.Length);
            Assert.Equal(0.1f, m.ReflectanceSpectra[1], 5);
            Assert.Equal(new[] { "A1" }, m.ModelMacroValues);
        }

        [Fact]
        public void LoadMeasurement_Version254AssumesC4C5()
        {
            // Version 254 stores four coefficients, like version 4, yet its reflectance is read as
            // stored and it carries correction coefficients.
            Measurement m = Load(new MeasurementFileWriter { Version = 254 });

            Assert.Equal(AssumedC4, m.C4);
            Assert.Equal(AssumedC5, m.C5);
            Assert.Equal(1f, m.ReflectanceSpectra[1]);
            Assert.Equal(new[] { 23f, 43f }, m.PredictionCorrectionCoefficients);
            Assert.Equal(new[] { "A1" }, m.ModelMacroValues);
        }

        [Fact]
        public void LoadMeasurement_TrainingSetHasNoRegressionDataNorEarlyTransformSpectra()
        {
            // For a training set file the loader uses the creation date to tell whether transform
            // spectra follow: the 2016 file is written without them and the 2019 file with them.
            Measurement early = Load(new MeasurementFileWriter { Model = "Training Set", TransformSpectra = false });
            Measurement late = Load(new MeasurementFileWriter { Model = "Training Set", Created = new DateTime(2019, 1, 1) });

            Assert.Empty(early.TransformMacroSpectra);
            Assert.Equal(-300f, late.TransformMacroSpectra[0]);
            foreach (Measurement m in new[] { early, late })
            {
                // Training set files hold no regression block per prediction, yet the values after
                // it, such as lot 7 and the macros, still line up; the loader skips the block and
                // leaves the regression coefficients null.
                Assert.Equal(new[] { 10f, 20f }, m.ModelPredictionValues);
                Assert.Null(m.ModelRegressionCoefficients[0]);
                Assert.Equal(7, m.LotNumber);
                Assert.Equal(new[] { "A1" }, m.ModelMacroValues);
            }
        }

        [Fact]
        public void LoadMeasurement_TruncatedFileGivesNull()
        {
            string file = Path.GetTempFileName();
            new MeasurementFileWriter().Write(file);
            // Nine bytes keep only the version byte and the eight-byte creation time, so reading
            // runs out at the model name and the loader returns null.
            File.WriteAllBytes(file, File.ReadAllBytes(file).Take(9).ToArray());

            Assert.Null(MeasurementDataUtils.LoadMeasurement(file));
        }

        [Fact]
        public void DetectVersion_GivesFirstByte()
        {
            string file = Path.GetTempFileName();
            new MeasurementFileWriter { Version = 7 }.Write(file);

            Assert.Equal(7, MeasurementDataUtils.DetectVersion(file));
        }

        [Fact]
        public void Export_WritesHeaderAndOneRowPerVersion3File()
        {
            string[] files = { Path.GetTempFileName(), Path.GetTempFileName() };
            new MeasurementFileWriter { Version = 3, TransformSpectra = false }.Write(files[0]);
            new MeasurementFileWriter { Version = 3, TransformSpectra = false, FirstWavelength = 306, WavelengthCount = 20, C = new[] { 299f, 3f, 0f, 0f } }.Write(files[1]);

            // Exports both files into a temporary file prefilled with 100000 characters, so any
            // leftover tail would break the line count. The CRLF split gives a header, one row per
            // file in input order and an empty string after the last line break.
            string[][] Export(int aSpectraId)
            {
                string output = Path.GetTempFileName();
                File.WriteAllText(output, new string('x', 100000));
                MeasurementDataUtils.Export(output, aSpectraId, files);
                string[] lines = File.ReadAllText(output).Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal(4, lines.Length);
                Assert.Equal("", lines[3]);
                Assert.StartsWith(Path.GetFileName(files[1]) + ",", lines[2]);
                return lines.Take(3).Select(l => l.Split(',')).ToArray();
            }

            // Spectrum -2 gives the file name and one more column, then the model, each
            // prediction's name with its two floats, lot 7, sample 8, and latitude and longitude
            // with seven decimals, ending in an empty cell.
            string[][] generic = Export(-2);
            Assert.Equal("Filename", generic[0][0]);
            Assert.Equal(new[] { "Wheat", "Protein", "10", "11", "Moisture", "20", "21", "7", "8", "50.0000000", "51.0000000", "" }, generic[1].Skip(2));

            string[][] detailed = Export(-1);
            Assert.Equal("Lamp Stability", detailed[0].Last());
            // Spectrum -1 adds the stored integration times 1200 and 800, HDOP 52, lamp age 3600
            // and the battery level with five decimals.
            Assert.Equal(new[] { "Wheat", "1200", "800", "Protein", "10", "11", "Moisture", "20", "21", "7", "8", "50.0000000", "51.0000000", "52.0000000", "3600", "60.00000" }, detailed[1].Skip(2).Take(16));

            string[][] raw = Export(2);
            // Spectrum 2 gives five leading columns plus 256 raw values; the third raw array
            // starts at 3000, so the row ends at 3000 + 255 = 3255.
            Assert.Equal(261, raw[0].Length);
            Assert.Equal(raw[0].Length, raw[1].Length);
            Assert.Equal(new[] { "Wheat", "1200", "800", "3000", "3001" }, raw[1].Skip(2).Take(5));
            Assert.Equal("3255", raw[1].Last());

            string[][] interpolated = Export(5);
            // Interpolated spectra share one 3 nm grid whose header starts at 285 in column 11, so
            // files with different first wavelengths line up by wavelength.
            Assert.Equal(new[] { "285", "288", "291", "294", "297", "300" }, interpolated[0].Skip(11).Take(6));
            Assert.Equal("1197", interpolated[0][interpolated[0].Length - 2]);
            Assert.Equal(interpolated[0].Length, interpolated[1].Length);
            // The first file begins at 300 nm, so columns 285 to 297 hold 0, and 300 and 303 take
            // its absorbances 0.25 and 1.25; column 5 holds 301, its first coefficient, with eight
            // decimals.
            Assert.Equal(new[] { "0", "0", "0", "0", "0", "0.25", "1.25" }, interpolated[1].Skip(11).Take(7));
            Assert.Equal("301.00000000", interpolated[1][5]);
            Assert.Equal(interpolated[0].Length, interpolated[2].Length);
            // The second file's first wavelength is 306, so its 0.25 lands two columns later, at
            // index 18, after a 0 at 303.
            Assert.Equal(new[] { "0", "0.25", "1.25" }, interpolated[2].Skip(17).Take(3));
            Assert.Equal("299.00000000", interpolated[2][5]);
            // Spectrum 7 produces the same first row as spectrum 5 for these files.
            Assert.Equal(interpolated[1], Export(7)[1]);
        }
    }
}
