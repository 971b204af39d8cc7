using Xunit;

// MeasurementDataUtils keeps the calibration of the file that it read last in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
