/*
 * Checks the wavelength and spectrum arithmetic in Utils: the pixel-to-wavelength polynomial and
 * pixel size, the smoothed second derivative of a known curve, and the interpolation of a pixel
 * spectrum onto a 3 nm grid.
 */
using System;
using System.Linq;
using DeviceDataLibrary;
using Xunit;

namespace DataViewer.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void PixelWavelength_UsesCubicOrQuinticEquation()
        {
            // With C4 and C5 zero the cubic takes the pixel argument as is, so 2 gives 1 + 4 + 12
            // + 32 = 49; with them nonzero the quintic is evaluated at one more, 3, giving 1 + 6 +
            // 27 + 108 + 81 + 243 = 466.
            Assert.Equal(1 + 2 * 2 + 3 * 4 + 4 * 8, Utils.pixelWavelength(1, 2, 3, 4, 0, 0, 2));
            Assert.Equal(1 + 2 * 3 + 3 * 9 + 4 * 27 + 1 * 81 + 1 * 243, Utils.pixelWavelength(1, 2, 3, 4, 1, 1, 2));
            Assert.Equal(3f, Utils.sizeOfPixel(301, 3, 0, 0, 0, 0, 10));
        }

        [Fact]
        public void Smoothed2ndDerivative_OfParabolaIsItsHalfSecondDerivative()
        {
            float[] parabola = Enumerable.Range(0, 20).Select(i => (float)(i * i)).ToArray();
            float[] result = new float[20];

            Utils.CalculateSmoothed2ndDerivativeAbsorbanceSpectra(result, parabola);

            // The second difference of i² is 2 everywhere and the interior results are 1, half of
            // it; index 3 stays 0, so the first entries are left unset, and the second variant
            // yields the same array.
            Assert.All(result.Skip(4).Take(10), v => Assert.Equal(1f, v, 3));
            Assert.Equal(0f, result[3]);

            float[] result2 = new float[20];
            Utils.CalculateSmoothed2ndDerivativeAbsorbanceSpectra2(result2, parabola);
            Assert.Equal(result, result2);
        }

        [Fact]
        public void LinearlyInterpolatedSpectra_WeighsThePixelsInEachBucket()
        {
            // pixel p lies at 301 + 3p nm, so a spectrum that equals the pixel number interpolates to (wavelength - 301) / 3
            float[] wavelengths = Enumerable.Range(0, 256).Select(p => 301f + 3 * p).ToArray();
            float[] spectrum = Enumerable.Range(0, 256).Select(p => (float)p).ToArray();
            float[] result = null;

            Utils.CalculateLinearlyInterpolatedSpectra(301, 3, 0, 0, 0, 0, 3, wavelengths, ref result, spectrum);

            // Buckets are 3 nm wide from 285 up to 1203, giving 306 of them; index 6 is 303 nm and
            // index 7 is 306 nm.
            Assert.Equal((1203 - 285) / 3, result.Length);
            Assert.Equal(0f, result[6]);                       // 303 nm: below the first pixel's edge
            Assert.Equal(5 / 3f, result[7], 4);                // 306 nm
            Assert.Equal((900 - 301) / 3f, result[205], 3);    // 900 nm
            Assert.Equal(0f, result[260]);                     // 1065 nm: beyond the last pixel
        }
    }
}
