/*
 * Holds one instrument measurement record and extends Common. It covers identification and GPS
 * details, model outputs and coefficients, raw, normalized and interpolated spectra, per-pixel fit
 * arrays, temperature and voltage readings, and spectrometer values. Each public property fronts a
 * private field that starts as zero, an empty string, an empty array or DateTime.MinValue. Only
 * the two integration-time getters change a value on the way out; every other accessor passes
 * values straight through with no validation or copying. The attributes are the ones a Windows
 * Forms PropertyGrid reads, and whatever fills the object must keep related counts and arrays
 * consistent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DeviceDataLibrary
{
    /// <summary>
    /// Overrides Common's Filename and declares the rest of its state as private fields below. A
    /// new instance that is read before anything is assigned shows zeros, empty strings and
    /// zero-length arrays rather than nulls. The numbered prefixes "1)" to "6)" make the grid's
    /// alphabetical category sort match that numbering.
    /// </summary>
    public class Measurement : Common
    {
        /**** Character *********************************************************************************/
        [CategoryAttribute("1) Record"), ReadOnly(true), Browsable(false)]
        public int TrainingSetSpecimenNumber { get { return mTrainingSetSpecimenNumber; } set { mTrainingSetSpecimenNumber = value; } }
        [CategoryAttribute("1) Record"), ReadOnly(true), Browsable(false)]
        public int TrainingSetTemp { get { return mTrainingSetTemp; } set { mTrainingSetTemp = value; } }
        /// <summary>
        /// Reads and writes this class's own mFilename field instead of calling the base
        /// implementation, so the grid shows whatever was last assigned through this override.
        /// </summary>
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public override string Filename { get { return mFilename; } set { mFilename = value; } }
        /// <summary>
        /// Defaults to DateTime.MinValue, the earliest representable DateTime, so a record whose
        /// creation time was never assigned shows that value rather than failing on a null.
        /// </summary>
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public DateTime CreatedDateTime { get { return mCreatedDateTime; } set { mCreatedDateTime = value; } }
        /// <summary>
        /// ModelName starts as an empty string, so a record with no model reports "" rather than
        /// null.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true)]
        public string ModelName { get { return mModelName; } set { mModelName = value; } }
        /// <summary>
        /// Hidden from the grid and stored separately from ModelPredictionNames and
        /// ModelPredictionValues. Nothing in this class updates it when those arrays are replaced,
        /// so whoever assigns the arrays must keep this count in step with their lengths.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), Browsable(false)]
        public int ModelPredictionCount { get { return mModelPredictionCount; } set { mModelPredictionCount = value; } }
        /// <summary>
        /// Backed by the singular-named field mModelPredictionName. The getter returns the stored
        /// array itself, so changing an element through the returned reference changes this
        /// measurement as well.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public string[] ModelPredictionNames { get { return mModelPredictionName; } set { mModelPredictionName = value; } }
        /// <summary>
        /// ModelPredictionValues has no length check against ModelPredictionNames or
        /// ModelPredictionCount. A caller pairing them by index must check that both arrays are
        /// long enough.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] ModelPredictionValues { get { return mModelPrediction; } set { mModelPrediction = value; } }
        /// <summary>
        /// A jagged array: each inner array can have its own length. With the default new
        /// float[0][] there are no inner arrays at all, so code indexing [i][j] has to check the
        /// outer Length before touching an inner array, and each inner Length before reading an
        /// element.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[][] ModelRegressionCoefficients { get { return mModelRecos; } set { mModelRecos = value; } }
        /// <summary>
        /// Also jagged, with float wavelengths, unlike InterpolatedWavelengths, which is a flat int
        /// array. Values moved between the two need a conversion.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[][] ModelWavelengths { get { return mModelWavelengths; } set { mModelWavelengths = value; } }
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] ModelIntercepts { get { return mModelIntercepts; } set { mModelIntercepts = value; } }
        /// <summary>
        /// The property is named SpectraCorrectionScalars but its backing field is
        /// mSpectraCorrectionCoefficients. Search for the field name when tracing where this value
        /// is filled.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] SpectraCorrectionScalars { get { return mSpectraCorrectionCoefficients; } set { mSpectraCorrectionCoefficients = value; } }
        /// <summary>
        /// Backed by mModelCorrectionCoefficients and, on the next property,
        /// mModelCorrectionIntercepts. The property names say Prediction while the fields say
        /// Model.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] PredictionCorrectionCoefficients { get { return mModelCorrectionCoefficients; } set { mModelCorrectionCoefficients = value; } }
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] PredictionCorrectionIntercepts { get { return mModelCorrectionIntercepts; } set { mModelCorrectionIntercepts = value; } }
        /// <summary>
        /// Backed by the field mModelFit, whose name differs from the property.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] ModelPredictionFits { get { return mModelFit; } set { mModelFit = value; } }
        /// <summary>
        /// SpectraModelFits and SpectraPredictionFits are separate arrays with no shared length
        /// rule enforced here.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] SpectraModelFits { get { return mSpectraModelFits; } set { mSpectraModelFits = value; } }
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] SpectraPredictionFits { get { return mSpectraPredictionFits; } set { mSpectraPredictionFits = value; } }
        /// <summary>
        /// PCScores, PCBasedEstimatedErrors and PredictionValueScores are plain float arrays handed
        /// out by reference, like every array property in this class.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] PCScores { get { return mPCScores; } set { mPCScores = value; } }
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] PCBasedEstimatedErrors { get { return mPCBasedEstimatedErrors; } set { mPCBasedEstimatedErrors = value; } }
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] PredictionValueScores { get { return mPredictionValueScores; } set { mPredictionValueScores = value; } }
        /// <summary>
        /// Macro names and values are kept in two separate string arrays. Nothing here checks that
        /// they have the same length, so code pairing ModelMacroNames[i] with ModelMacroValues[i]
        /// must check both bounds.
        /// </summary>
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public string[] ModelMacroNames { get { return mModelMacroNames; } set { mModelMacroNames = value; } }
        [CategoryAttribute("2) Model"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public string[] ModelMacroValues { get { return mModelMacroValues; } set { mModelMacroValues = value; } }
        /**** Byte **************************************************************************************/
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public byte FileVersion { get { return mFileVersion; } set { mFileVersion = value; } }
        /**** Integer ***********************************************************************************/
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public int LotNumber { get { return mLotNumber; } set { mLotNumber = value; } }
        /// <summary>
        /// LotNumber and SampleNumber are plain ints with no range check; an unassigned record
        /// reports 0 for both.
        /// </summary>
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public int SampleNumber { get { return mSampleNumber; } set { mSampleNumber = value; } }
        /**** String ************************************************************************************/
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public string GPSLongitude { get { return mGPSLongitude; } set { mGPSLongitude = value; } }
        /// <summary>
        /// The GPS fields are kept as text exactly as assigned, so no numeric parsing or range
        /// check happens here, and an unset value is an empty string rather than a number.
        /// </summary>
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public string GPSLatitude { get { return mGPSLatitude; } set { mGPSLatitude = value; } }
        /// <summary>
        /// GPSFixQuality is a string like the coordinates, so comparisons against it are text
        /// comparisons.
        /// </summary>
        [CategoryAttribute("1) Record"), ReadOnly(true)]
        public string GPSFixQuality { get { return mGPSFixQuality; } set { mGPSFixQuality = value; } }

        /**** Singles ***********************************************************************************/
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LampOnShutterClosedSpectra { get { return mLampOnShutterClosedSpectra; } set { mLampOnShutterClosedSpectra = value; } }
        /// <summary>
        /// Each spectrum array is stored and returned as the same reference, with no copy and no
        /// length check against NativeWavelengths or the other spectra. Arrays of different lengths
        /// can coexist in one record.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LampOnShutterOpenSpectra { get { return mLampOnShutterOpenSpectra; } set { mLampOnShutterOpenSpectra = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LampOffShutterClosedSpectra { get { return mLampOffShutterClosedSpectra; } set { mLampOffShutterClosedSpectra = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LampOffShutterOpenSpectra { get { return mLampOffShutterOpenSpectra; } set { mLampOffShutterOpenSpectra = value; } }
        /// <summary>
        /// ReflectanceSpectra stays in the Raw Spectra category alongside the four lamp and shutter
        /// arrays above.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] ReflectanceSpectra { get { return mReflectanceSpectra; } set { mReflectanceSpectra = value; } }
        /// <summary>
        /// This property and the next three carry the category "3) Interpolated Spectra" even
        /// though they are declared among the raw arrays. The grid groups by category, not by
        /// declaration order, so they appear in section 3.
        /// </summary>
        [CategoryAttribute("3) Interpolated Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] AbsorbanceSpectra { get { return mAbsorbanceSpectra; } set { mAbsorbanceSpectra = value; } }
        /// <summary>
        /// SecondDerivativeSpectra is declared before FirstDerivativeSpectra. In the grid's default
        /// alphabetical sort within a category, declaration order does not decide the display
        /// order.
        /// </summary>
        [CategoryAttribute("3) Interpolated Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] SecondDerivativeSpectra { get { return mSecondDerivativeSpectra; } set { mSecondDerivativeSpectra = value; } }
        [CategoryAttribute("3) Interpolated Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] FirstDerivativeSpectra { get { return mFirstDerivativeSpectra; } set { mFirstDerivativeSpectra = value; } }
        [CategoryAttribute("3) Interpolated Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] TransformMacroSpectra { get { return mTransformMacroSpectra; } set { mTransformMacroSpectra = value; } }
        /// <summary>
        /// The grid groups these two normalized arrays and the six LinearHunt arrays back under "4)
        /// Raw Spectra".
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] NormalizedShutterOpenSpectra { get { return mNormalizedShutterOpenSpectra; } set { mNormalizedShutterOpenSpectra = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] NormalizedShutterClosedSpectra { get { return mNormalizedShutterClosedSpectra; } set { mNormalizedShutterClosedSpectra = value; } }
        /// <summary>
        /// The six per-pixel fit arrays alternate between open and closed: open slopes, closed
        /// slopes, closed intercepts, open intercepts, open R2s, closed R2s. Match them by name,
        /// not by position, when editing code that fills them.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LinearHuntShutterOpenPixelSlopes { get { return mLinearHuntShutterOpenPixelSlopes; } set { mLinearHuntShutterOpenPixelSlopes = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LinearHuntShutterClosedPixelSlopes { get { return mLinearHuntShutterClosedPixelSlopes; } set { mLinearHuntShutterClosedPixelSlopes = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LinearHuntShutterClosedPixelIntercepts { get { return mLinearHuntShutterClosedPixelIntercepts; } set { mLinearHuntShutterClosedPixelIntercepts = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LinearHuntShutterOpenPixelIntercepts { get { return mLinearHuntShutterOpenPixelIntercepts; } set { mLinearHuntShutterOpenPixelIntercepts = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LinearHuntShutterOpenPixelR2s { get { return mLinearHuntShutterOpenPixelR2s; } set { mLinearHuntShutterOpenPixelR2s = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] LinearHuntShutterClosedPixelR2s { get { return mLinearHuntShutterClosedPixelR2s; } set { mLinearHuntShutterClosedPixelR2s = value; } }
        /**** Strings ***********************************************************************************/
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public string SoftwareVersion { get { return mSoftwareVersion; } set { mSoftwareVersion = value; } }
        /**** Bytes *************************************************************************************/
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public byte HardwareVersion { get { return mHardwareVersion; } set { mHardwareVersion = value; } }
        /**** Unsigned Integers *************************************************************************/
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public ushort ScansToAverage { get { return mScansToAverage; } set { mScansToAverage = value; } }
        /**** Floats ************************************************************************************/
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float ShutterOpenIntegrationTime { get { if (mFileVersion == 4) { return mShutterOpenIntegrationTime / 10.0f; } else { return mShutterOpenIntegrationTime; } } set { mShutterOpenIntegrationTime = value; } }
        /// <summary>
        /// This getter and the ShutterOpenIntegrationTime getter above return the stored value
        /// divided by 10 when FileVersion is 4; any other version returns it unchanged. For
        /// example, a stored 250 reads as 25.0 on version 4 and as 250 on version 3. The setters
        /// store the value as given, so on a version-4 record, setting 25 and reading it back
        /// yields 2.5. The check runs on every read, so assigning FileVersion after the times
        /// changes what they report.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float ShutterClosedIntegrationTime { get { if (mFileVersion == 4) { return mShutterClosedIntegrationTime / 10.0f; } else { return mShutterClosedIntegrationTime; } } set { mShutterClosedIntegrationTime = value; } }
        /// <summary>
        /// LampVoltageSNR is a plain float with no derivation from the lamp voltage readings below.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float LampVoltageSNR { get { return mLampVoltageSNR; } set { mLampVoltageSNR = value; } }
        /// <summary>
        /// SaturationLevel and ZeroLevel are stored as given. Nothing in this class compares
        /// spectrum values against them.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float SaturationLevel { get { return mSaturationLevel; } set { mSaturationLevel = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float ZeroLevel { get { return mZeroLevel; } set { mZeroLevel = value; } }
        /// <summary>
        /// Backed by mClosedSlope, and ShutterClosedSlopeR2 by mClosedSlopeR2. These are single
        /// values, separate from the per-pixel LinearHuntShutterClosed arrays above.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float ShutterClosedSlope { get { return mClosedSlope; } set { mClosedSlope = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float ShutterClosedSlopeR2 { get { return mClosedSlopeR2; } set { mClosedSlopeR2 = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float ShutterOpenSlope { get { return mOpenSlope; } set { mOpenSlope = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public float ShutterOpenSlopeR2 { get { return mOpenSlopeR2; } set { mOpenSlopeR2 = value; } }
        /// <summary>
        /// The raw and calculated battery levels are independent fields. Nothing here derives
        /// BatteryLevelCalculated from BatteryLevelRaw, so the two can disagree if only one is
        /// assigned.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BatteryLevelRaw { get { return mBatteryLevelRaw; } set { mBatteryLevelRaw = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BatteryLevelCalculated { get { return mBatteryLevelCalculated; } set { mBatteryLevelCalculated = value; } }
        /// <summary>
        /// Backed by mRawTemperature; TemperatureCalculated is backed by mCalculatedTemp. As with
        /// the battery values, neither is computed from the other.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float TemperatureRaw { get { return mRawTemperature; } set { mRawTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float TemperatureCalculated { get { return mCalculatedTemp; } set { mCalculatedTemp = value; } }
        /// <summary>
        /// VoltageAfterTurningLampOn and VoltageBeforeTurningLampOff are backed by
        /// mLampVoltageAfterTurningOn and mLampVoltageBeforeTurningOff; the word order differs
        /// between property and field.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float VoltageAfterTurningLampOn { get { return mLampVoltageAfterTurningOn; } set { mLampVoltageAfterTurningOn = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float VoltageBeforeTurningLampOff { get { return mLampVoltageBeforeTurningOff; } set { mLampVoltageBeforeTurningOff = value; } }
        /// <summary>
        /// Sixteen temperature properties follow, one for each combination of Before or After,
        /// LampOn or LampOff, ShutterOpen or ShutterClosed, and Spectrometer or Board. Each maps to
        /// the field of the same name with an m prefix.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOnShutterOpenSpectrometerTemperature { get { return mBeforeLampOnShutterOpenSpectrometerTemperature; } set { mBeforeLampOnShutterOpenSpectrometerTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOnShutterClosedSpectrometerTemperature { get { return mBeforeLampOnShutterClosedSpectrometerTemperature; } set { mBeforeLampOnShutterClosedSpectrometerTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOffShutterOpenSpectrometerTemperature { get { return mBeforeLampOffShutterOpenSpectrometerTemperature; } set { mBeforeLampOffShutterOpenSpectrometerTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOffShutterClosedSpectrometerTemperature { get { return mBeforeLampOffShutterClosedSpectrometerTemperature; } set { mBeforeLampOffShutterClosedSpectrometerTemperature = value; } }
        /// <summary>
        /// The eight Board temperatures start here, mirroring the Spectrometer ones above in the
        /// same On/Off and Open/Closed order.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOnShutterOpenBoardTemperature { get { return mBeforeLampOnShutterOpenBoardTemperature; } set { mBeforeLampOnShutterOpenBoardTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOnShutterClosedBoardTemperature { get { return mBeforeLampOnShutterClosedBoardTemperature; } set { mBeforeLampOnShutterClosedBoardTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOffShutterOpenBoardTemperature { get { return mBeforeLampOffShutterOpenBoardTemperature; } set { mBeforeLampOffShutterOpenBoardTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float BeforeLampOffShutterClosedBoardTemperature { get { return mBeforeLampOffShutterClosedBoardTemperature; } set { mBeforeLampOffShutterClosedBoardTemperature = value; } }
        /// <summary>
        /// The After group repeats the Before layout: four Spectrometer readings, then four Board
        /// readings.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOnShutterOpenSpectrometerTemperature { get { return mAfterLampOnShutterOpenSpectrometerTemperature; } set { mAfterLampOnShutterOpenSpectrometerTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOnShutterClosedSpectrometerTemperature { get { return mAfterLampOnShutterClosedSpectrometerTemperature; } set { mAfterLampOnShutterClosedSpectrometerTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOffShutterOpenSpectrometerTemperature { get { return mAfterLampOffShutterOpenSpectrometerTemperature; } set { mAfterLampOffShutterOpenSpectrometerTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOffShutterClosedSpectrometerTemperature { get { return mAfterLampOffShutterClosedSpectrometerTemperature; } set { mAfterLampOffShutterClosedSpectrometerTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOnShutterOpenBoardTemperature { get { return mAfterLampOnShutterOpenBoardTemperature; } set { mAfterLampOnShutterOpenBoardTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOnShutterClosedBoardTemperature { get { return mAfterLampOnShutterClosedBoardTemperature; } set { mAfterLampOnShutterClosedBoardTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOffShutterOpenBoardTemperature { get { return mAfterLampOffShutterOpenBoardTemperature; } set { mAfterLampOffShutterOpenBoardTemperature = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float AfterLampOffShutterClosedBoardTemperature { get { return mAfterLampOffShutterClosedBoardTemperature; } set { mAfterLampOffShutterClosedBoardTemperature = value; } }
        /// <summary>
        /// Four lamp voltage readings, one for each LampOn/LampOff and ShutterOpen/ShutterClosed
        /// pair. Their backing fields drop the word Lamp, for example mLampOnShutterOpenVoltage.
        /// </summary>
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float LampOnShutterOpenLampVoltage { get { return mLampOnShutterOpenVoltage; } set { mLampOnShutterOpenVoltage = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float LampOnShutterClosedLampVoltage { get { return mLampOnShutterClosedVoltage; } set { mLampOnShutterClosedVoltage = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float LampOffShutterOpenLampVoltage { get { return mLampOffShutterOpenVoltage; } set { mLampOffShutterOpenVoltage = value; } }
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public float LampOffShutterClosedLampVoltage { get { return mLampOffShutterClosedVoltage; } set { mLampOffShutterClosedVoltage = value; } }
        /**** Bytes *************************************************************************************/
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public byte LampStability { get { return mLampStability; } set { mLampStability = value; } }
        /**** Strings ***********************************************************************************/
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public string ShutterClosedAutomaticIntegrationHuntMaxCounts { get { return mShutterClosedAutomaticIntegrationHuntMaxCounts; } set { mShutterClosedAutomaticIntegrationHuntMaxCounts = value; } }
        /// <summary>
        /// The four automatic integration hunt values are single strings rather than arrays. Any
        /// per-step values stay in whatever text form the assigner supplies and are not split or
        /// parsed here.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public string ShutterOpenAutomaticIntegrationHuntMaxCounts { get { return mShutterOpenAutomaticIntegrationHuntMaxCounts; } set { mShutterOpenAutomaticIntegrationHuntMaxCounts = value; } }
        /// <summary>
        /// The IntTimes strings are not touched by the FileVersion 4 scaling applied to the
        /// integration-time floats.
        /// </summary>
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public string ShutterClosedAutomaticIntegrationHuntIntTimes { get { return mShutterClosedAutomaticIntegrationHuntIntTimes; } set { mShutterClosedAutomaticIntegrationHuntIntTimes = value; } }
        [CategoryAttribute("4) Raw Spectra"), ReadOnly(true)]
        public string ShutterOpenAutomaticIntegrationHuntIntTimes { get { return mShutterOpenAutomaticIntegrationHuntIntTimes; } set { mShutterOpenAutomaticIntegrationHuntIntTimes = value; } }
        /**** Long Integer ******************************************************************************/
        [CategoryAttribute("6) Instrument"), ReadOnly(true)]
        public int LampAge { get { return mLampAge; } set { mLampAge = value; } }
        /// <summary>
        /// Six float properties under "5) Spectrometer", stored in mC0 through mC5 with plain
        /// accessors. Nothing in this class combines them with NativeWavelengths or
        /// InterpolatedWavelengths.
        /// </summary>
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true)]
        public float C0 { get { return mC0; } set { mC0 = value; } }
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true)]
        public float C1 { get { return mC1; } set { mC1 = value; } }
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true)]
        public float C2 { get { return mC2; } set { mC2 = value; } }
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true)]
        public float C3 { get { return mC3; } set { mC3 = value; } }
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true)]
        public float C4 { get { return mC4; } set { mC4 = value; } }
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true)]
        public float C5 { get { return mC5; } set { mC5 = value; } }
        /**** Single Array ******************************************************************************/
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public float[] NativeWavelengths { get { return mSpectrometerWavelengths; } set { mSpectrometerWavelengths = value; } }
        /**** Long Integer Array ************************************************************************/
        [CategoryAttribute("5) Spectrometer"), ReadOnly(true), TypeConverter(typeof(CsvConverter))]
        public int[] InterpolatedWavelengths { get { return mInterpolatedWavelengths; } set { mInterpolatedWavelengths = value; } }
        /// <summary>
        /// Carries no category and no ReadOnly, only Browsable(false), so it never appears in the
        /// grid. It is stored separately from InterpolatedWavelengths, and nothing here derives it
        /// from that array's first element.
        /// </summary>
        [Browsable(false)]
        public int FirstWavelength { get { return mFirstWavelength; } set { mFirstWavelength = value; } }
        /// <summary>
        /// Also hidden and not tied to InterpolatedWavelengths.Length. Code that replaces the
        /// wavelength array must update this count and FirstWavelength itself.
        /// </summary>
        [Browsable(false)]
        public int NumberOfWavelengths { get { return mNumberOfWavelengths; } set { mNumberOfWavelengths = value; } }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Character                                                                                    //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private int mTrainingSetSpecimenNumber = 0;
        /// <summary>
        /// Backing fields follow. Numeric ones start at 0, strings at "", and arrays at zero-length
        /// instances, so Length checks work on a fresh object.
        /// </summary>
        private int mTrainingSetTemp = 0;
        /// <summary>
        /// The Filename override reads and writes this field.
        /// </summary>
        private string mFilename = "";
        /// <summary>
        /// DateTime.MinValue serves as the not-yet-set value for CreatedDateTime.
        /// </summary>
        private DateTime mCreatedDateTime = DateTime.MinValue;
        private string mModelName = "";
        /// <summary>
        /// Starts at 0 to match the zero-length prediction arrays below, but it is never updated
        /// when they change.
        /// </summary>
        private int mModelPredictionCount = 0;
        /// <summary>
        /// The setters accept null, and a null assigned through any array property replaces this
        /// empty default. After that, Length calls on the returned value throw.
        /// </summary>
        private string[] mModelPredictionName = new string[0];
        private float[] mModelPrediction = new float[0];
        /// <summary>
        /// The outer array is empty, so the default holds no inner arrays at all rather than empty
        /// inner arrays.
        /// </summary>
        private float[][] mModelRecos = new float[0][];
        private float[][] mModelWavelengths = new float[0][];
        private float[] mModelIntercepts = new float[0];
        private float[] mSpectraCorrectionCoefficients = new float[0];
        private float[] mModelCorrectionCoefficients = new float[0];
        private float[] mModelCorrectionIntercepts = new float[0];
        /// <summary>
        /// Field for ModelPredictionFits; the shorter name is kept here.
        /// </summary>
        private float[] mModelFit = new float[0];
        private float[] mSpectraModelFits = new float[0];
        private float[] mSpectraPredictionFits = new float[0];
        private float[] mPCScores = new float[0];
        private float[] mPCBasedEstimatedErrors = new float[0];
        private float[] mPredictionValueScores = new float[0];
        /// <summary>
        /// Macro names and values start as matching zero-length arrays, but later assignments can
        /// give them different lengths.
        /// </summary>
        private string[] mModelMacroNames = new string[0];
        private string[] mModelMacroValues = new string[0];
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Byte                                                                                        //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private byte mFileVersion = 0;
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Integer                                                                                      //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private int mLotNumber = 0;
        /// <summary>
        /// Both lot and sample numbers start at 0, which the grid shows until a loader assigns real
        /// values.
        /// </summary>
        private int mSampleNumber = 0;
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // String                                                                                       //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private string mGPSLongitude = "";
        /// <summary>
        /// Empty-string defaults for the GPS text fields, as with longitude above.
        /// </summary>
        private string mGPSLatitude = "";
        private string mGPSFixQuality = "";
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Single                                                                                       //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private float[] mLampOnShutterClosedSpectra = new float[0];
        /// <summary>
        /// Spectrum fields default to zero-length arrays. A record with no spectra therefore shows
        /// empty arrays in the grid rather than null entries.
        /// </summary>
        private float[] mLampOnShutterOpenSpectra = new float[0];
        private float[] mLampOffShutterClosedSpectra = new float[0];
        private float[] mLampOffShutterOpenSpectra = new float[0];
        private float[] mReflectanceSpectra = new float[0];
        private float[] mAbsorbanceSpectra = new float[0];
        private float[] mSecondDerivativeSpectra = new float[0];
        private float[] mFirstDerivativeSpectra = new float[0];
        private float[] mTransformMacroSpectra = new float[0];
        private float[] mNormalizedShutterOpenSpectra = new float[0];
        private float[] mNormalizedShutterClosedSpectra = new float[0];
        /// <summary>
        /// Per-pixel fit arrays start empty and are independent of the spectrum arrays' lengths.
        /// </summary>
        private float[] mLinearHuntShutterOpenPixelSlopes = new float[0];
        private float[] mLinearHuntShutterClosedPixelSlopes = new float[0];
        private float[] mLinearHuntShutterClosedPixelIntercepts = new float[0];
        private float[] mLinearHuntShutterOpenPixelIntercepts = new float[0];
        private float[] mLinearHuntShutterOpenPixelR2s = new float[0];
        private float[] mLinearHuntShutterClosedPixelR2s = new float[0];
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // String                                                                                       //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private string mSoftwareVersion = "";
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Byte                                                                                         //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private byte mHardwareVersion = 0;
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Unsigned Integer                                                                             //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private ushort mScansToAverage = 0;
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Single                                                                                       //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private float mShutterOpenIntegrationTime = 0;
        /// <summary>
        /// Holds the value exactly as assigned. Division by 10 for FileVersion 4 happens only in
        /// the getter, never here.
        /// </summary>
        private float mShutterClosedIntegrationTime = 0;
        private float mLampVoltageSNR = 0;
        /// <summary>
        /// Backing field for ShutterClosedSlope, declared between unrelated fields; its R2 partner
        /// is mClosedSlopeR2 a few lines down.
        /// </summary>
        private float mClosedSlope = 0;
        private float mSaturationLevel = 0;
        private float mZeroLevel = 0;
        private float mClosedSlopeR2 = 0;
        private float mOpenSlope = 0;
        private float mOpenSlopeR2 = 0;
        private float mBatteryLevelRaw = 0;
        private float mBatteryLevelCalculated = 0;
        /// <summary>
        /// Raw and calculated temperatures use the field names mRawTemperature and mCalculatedTemp,
        /// which differ from the property names.
        /// </summary>
        private float mRawTemperature = 0;
        private float mCalculatedTemp = 0;
        private float mLampVoltageAfterTurningOn = 0;
        private float mLampVoltageBeforeTurningOff = 0;
        /// <summary>
        /// The sixteen Before/After temperature fields start here, all defaulting to 0.
        /// </summary>
        private float mBeforeLampOnShutterOpenSpectrometerTemperature = 0;
        private float mBeforeLampOnShutterClosedSpectrometerTemperature = 0;
        private float mBeforeLampOffShutterOpenSpectrometerTemperature = 0;
        private float mBeforeLampOffShutterClosedSpectrometerTemperature = 0;
        private float mBeforeLampOnShutterOpenBoardTemperature = 0;
        private float mBeforeLampOnShutterClosedBoardTemperature = 0;
        private float mBeforeLampOffShutterOpenBoardTemperature = 0;
        private float mBeforeLampOffShutterClosedBoardTemperature = 0;
        private float mAfterLampOnShutterOpenSpectrometerTemperature = 0;
        private float mAfterLampOnShutterClosedSpectrometerTemperature = 0;
        private float mAfterLampOffShutterOpenSpectrometerTemperature = 0;
        private float mAfterLampOffShutterClosedSpectrometerTemperature = 0;
        private float mAfterLampOnShutterOpenBoardTemperature = 0;
        private float mAfterLampOnShutterClosedBoardTemperature = 0;
        private float mAfterLampOffShutterOpenBoardTemperature = 0;
        private float mAfterLampOffShutterClosedBoardTemperature = 0;
        /// <summary>
        /// Lamp voltage fields for the four lamp and shutter states, each defaulting to 0.
        /// </summary>
        private float mLampOnShutterOpenVoltage = 0;
        private float mLampOnShutterClosedVoltage = 0;
        private float mLampOffShutterOpenVoltage = 0;
        private float mLampOffShutterClosedVoltage = 0;
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Byte                                                                                         //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private byte mLampStability = 0;
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // String                                                                                       //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private string mShutterClosedAutomaticIntegrationHuntMaxCounts = "";
        /// <summary>
        /// Hunt strings default to "", so an unassigned hunt reports empty text rather than null.
        /// </summary>
        private string mShutterOpenAutomaticIntegrationHuntMaxCounts = "";
        private string mShutterClosedAutomaticIntegrationHuntIntTimes = "";
        private string mShutterOpenAutomaticIntegrationHuntIntTimes = "";
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Long Integer                                                                                 //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private int mLampAge = 0;
        /// <summary>
        /// mC0 through mC5 all start at 0 and are only changed through their properties.
        /// </summary>
        private float mC0 = 0;
        private float mC1 = 0;
        private float mC2 = 0;
        private float mC3 = 0;
        private float mC4 = 0;
        private float mC5 = 0;
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Single                                                                                       //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private float[] mSpectrometerWavelengths = new float[0];
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Integer                                                                                      //
        //////////////////////////////////////////////////////////////////////////////////////////////////
        private int[] mInterpolatedWavelengths = new int[0];
        /// <summary>
        /// Hidden from the grid and defaulting to 0, with no link to InterpolatedWavelengths.
        /// </summary>
        private int mFirstWavelength = 0;
        /// <summary>
        /// Defaults to 0 and matches the empty InterpolatedWavelengths default only until either
        /// one is assigned.
        /// </summary>
        private int mNumberOfWavelengths = 0;
    }
}
