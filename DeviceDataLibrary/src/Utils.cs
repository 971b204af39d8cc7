/*
 * Turns raw spectrometer pixels into a resampled spectrum. pixelWavelength evaluates the
 * calibration polynomial C0..C5 at a pixel, and sizeOfPixel derives a pixel's width from its
 * neighbours' wavelengths. The smoothing methods convolve an absorbance array with a fixed
 * nine-coefficient window and add the results into a caller-supplied array.
 * CalculateLinearlyInterpolatedSpectra then takes that smoothed array and, for each fixed-width
 * wavelength bucket from 285 nm, weights up to three neighbouring pixels by how much of each lies
 * in the bucket, using GetPixelWeightForInterpolation. All methods are static and share no state.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DeviceDataLibrary
{
    public class Utils
    {
        /// <summary>
        /// Uses a cubic in the 0-based pixel when C4 + C5 is zero, otherwise a fifth-degree
        /// polynomial in pixel + 1. Example: C0 = 300, C1 = 2, others 0, pixel 10 gives 300 + 20 =
        /// 320. With a nonzero C4 + C5, the same coefficients would be evaluated at 11.
        /// </summary>
        public static float pixelWavelength(float C0, float C1, float C2, float C3, float C4, float C5, int aPixel)
        {
            if ((C5 + C4) == 0)
            {
                return (float)(C0 + (C1 * aPixel) + (C2 * Math.Pow(aPixel, 2)) + (C3 * Math.Pow(aPixel, 3)));
            }
            else
            {
                return (float)(C0 + (C1 * (aPixel + 1)) + (C2 * Math.Pow((aPixel + 1), 2)) + (C3 * Math.Pow((aPixel + 1), 3)) + (C4 * Math.Pow((aPixel + 1), 4)) + (C5 * Math.Pow((aPixel + 1), 5)));
            }
        }

        /// <summary>
        /// Takes half the gap to each neighbour, which reduces to (w(p+1) - w(p-1)) / 2. With C1 =
        /// 2 and the rest 0, every pixel is 2 wide. Pixel -1, or one past the end, works here
        /// because only the polynomial is evaluated.
        /// </summary>
        public static float sizeOfPixel(float C0, float C1, float C2, float C3, float C4, float C5, int aPixel)
        {
            float previousPixelWavelength = pixelWavelength(C0, C1, C2, C3, C4, C5, aPixel - 1);               
            float pixelWavelength_ = pixelWavelength(C0, C1, C2, C3, C4, C5, aPixel);            
            float followingPixelWavelength = pixelWavelength(C0, C1, C2, C3, C4, C5, aPixel + 1);
            return ((pixelWavelength_ - previousPixelWavelength) / 2) + ((followingPixelWavelength - pixelWavelength_) / 2);
        }
                
        /// <summary>
        /// Adds into smoothedDerivativeAbsorbanceSpectra, so it must start at zero and hold at
        /// least absorbanceSpectra.Length - 4 items. For each window of nine inputs starting at
        /// pixelNumber, the centre input at pixelNumber + 4 is weighted by sgf[0]. The inputs k
        /// places either side are weighted by sgf[k] on the left and sgf[9 - k] on the right, which
        /// hold equal values. The first and last four outputs are left untouched, and an input
        /// shorter than nine runs no windows.
        /// </summary>
        public static void CalculateSmoothed2ndDerivativeAbsorbanceSpectra(float[] smoothedDerivativeAbsorbanceSpectra, float[] absorbanceSpectra)
        {
            float[] sgf = { (float)-0.021645021645021644, (float)-0.018398268398268396, (float)-0.008658008658008658, (float)0.0075757575757575754, (float)0.030303030303030304, (float)0.030303030303030304, (float)0.0075757575757575754, (float)-0.008658008658008658, (float)-0.018398268398268396 };
            for (int pixelNumber = 0; pixelNumber <= (absorbanceSpectra.Length - sgf.Length); ++pixelNumber)
            {
                for (int delta = 1; delta <= 4; ++delta)
                {                    
                    smoothedDerivativeAbsorbanceSpectra[pixelNumber + 4] += absorbanceSpectra[pixelNumber + (delta - 1)] * sgf[4 - (delta - 1)];
                    smoothedDerivativeAbsorbanceSpectra[pixelNumber + 4] += absorbanceSpectra[pixelNumber + delta + 4] * sgf[9 - delta];
                }
                smoothedDerivativeAbsorbanceSpectra[pixelNumber + 4] += absorbanceSpectra[pixelNumber + 4] * sgf[0];                                  
            }
            sgf = null;
        }
        

        /// <summary>
        /// Same computation as CalculateSmoothed2ndDerivativeAbsorbanceSpectra, with the same
        /// coefficients and the same requirements on the output array.
        /// </summary>
        public static void CalculateSmoothed2ndDerivativeAbsorbanceSpectra2(float[] smoothedDerivativeAbsorbanceSpectra, float[] absorbanceSpectra)
        {
            float[] sgf = {   (float)-0.021645021645021644, 
                              (float)-0.018398268398268396, 
                              (float)-0.008658008658008658,  
                              (float)0.0075757575757575754, 
                              (float)0.030303030303030304, 
                              (float)0.030303030303030304,  
                              (float)0.0075757575757575754,
                              (float)-0.008658008658008658,  
                              (float)-0.018398268398268396               
                          };
            
            for (int pixelNumber = 0; pixelNumber <= (absorbanceSpectra.Length - sgf.Length); ++pixelNumber)
            {
                for (int delta = 1; delta <= 4; ++delta)
                {
                    smoothedDerivativeAbsorbanceSpectra[pixelNumber + 4] += absorbanceSpectra[pixelNumber + (delta - 1)] * sgf[4 - (delta - 1)];
                    smoothedDerivativeAbsorbanceSpectra[pixelNumber + 4] += absorbanceSpectra[pixelNumber + delta + 4] * sgf[9 - delta];
                }
                smoothedDerivativeAbsorbanceSpectra[pixelNumber + 4] += absorbanceSpectra[pixelNumber + 4] * sgf[0];               
            }
            sgf = null;
        }

        /// <summary>
        /// Returns how much of a pixel's width falls in the bucket, as a fraction of pixelSize. It
        /// returns 0 when pixelSize is 0 or when no branch matches, as for a pixel starting right
        /// of the bucket. The fully-inside test comes first, so a pixel exactly matching the bucket
        /// gets 1.
        /// </summary>
        private static float GetPixelWeightForInterpolation(float leftSideOfBucket, float rightSideOfBucket, float leftSideOfPixel, float rightSideOfPixel, float pixelSize)
        {
            float weightFactor = (float)0.0;
            float lengthOfWavelengethBucketFullfilledByCurrentPixel = (float)0.0;
            if(pixelSize != 0)
            {
            if (leftSideOfPixel >= leftSideOfBucket && rightSideOfPixel <= rightSideOfBucket) //pixel totaly inside bucket
            {
                weightFactor = (float)1.0;
                lengthOfWavelengethBucketFullfilledByCurrentPixel = pixelSize;
            }
            else if (leftSideOfPixel <= leftSideOfBucket && rightSideOfPixel >= rightSideOfBucket) //pixel covers the whole bucket
            {
                // Only the bucket's width remains. Example: bucket [300, 308] inside pixel [296,
                // 310] of size 14 gives 14 - (4 + 2) = 8, so the weight is 8/14.
                lengthOfWavelengethBucketFullfilledByCurrentPixel = pixelSize - ((leftSideOfBucket - leftSideOfPixel) + (rightSideOfPixel - rightSideOfBucket));
                weightFactor = lengthOfWavelengethBucketFullfilledByCurrentPixel / pixelSize;
            }
            //pixel is left side of bucket
            else if (rightSideOfPixel <= leftSideOfBucket)
            {
                lengthOfWavelengethBucketFullfilledByCurrentPixel = (leftSideOfBucket - rightSideOfPixel);
                weightFactor = lengthOfWavelengethBucketFullfilledByCurrentPixel / pixelSize;
            }
            //pixel overlaps the left edge of the bucket
            else if (rightSideOfPixel >= leftSideOfBucket && leftSideOfPixel <= leftSideOfBucket)
            {
                // Example: pixel [298, 302] of size 4 against bucket [300, 308] overlaps by 2,
                // giving weight 0.5.
                lengthOfWavelengethBucketFullfilledByCurrentPixel = (rightSideOfPixel - leftSideOfBucket);
                weightFactor = lengthOfWavelengethBucketFullfilledByCurrentPixel / pixelSize;
            }
            //pixel overlaps the right edge of the bucket
            else if (leftSideOfPixel >= leftSideOfBucket && rightSideOfPixel >= rightSideOfBucket && leftSideOfPixel <= rightSideOfBucket)
            {
                // Example: pixel [306, 310] of size 4 against bucket [300, 308] gives 4 - 2 = 2,
                // so the weight is 0.5.
                lengthOfWavelengethBucketFullfilledByCurrentPixel = (pixelSize) - (rightSideOfPixel - rightSideOfBucket);
                weightFactor = lengthOfWavelengethBucketFullfilledByCurrentPixel / pixelSize;
            }
            
            }
            return weightFactor;
        }



        /// <summary>
        /// Replaces interpolatedDerivativeAbsorbanceSpectra with one value per bucket.
        /// spectrometerWavelengths must be non-empty and rise with pixel index. Pixel centres come
        /// from that array while pixel widths come from the polynomial.
        /// smoothedDerivativeAbsorbanceSpectra is indexed by the same pixel numbers.
        /// </summary>
        public static void CalculateLinearlyInterpolatedSpectra(float C0, float C1, float C2, float C3, float C4, float C5, int bucketWidth, float[] spectrometerWavelengths, ref float[] interpolatedDerivativeAbsorbanceSpectra, float[] smoothedDerivativeAbsorbanceSpectra)
        {           
            float halfBucketWidth = (float)bucketWidth / ((float)2.0);
            const int minCWavelength = 285; //nm
            const int maxCWavelength = 1203; //nm
            // Integer division drops a partial bucket. A width of 8 gives 918 / 8 = 114 buckets
            // centred at 285, 293, … 1189, the first spanning [281, 289]. A width of 0 throws
            // DivideByZeroException.
            int numberOfBuckets = (maxCWavelength - minCWavelength) / bucketWidth;
            int[] baseC = new int[numberOfBuckets];
            for (int i = 0; i < numberOfBuckets; ++i)                                              
                baseC[i] = minCWavelength + i * bucketWidth;
                                                
            interpolatedDerivativeAbsorbanceSpectra = new float[numberOfBuckets];
            
            ushort[] indexesOfPixelsCloseToeachBucket = new ushort[baseC.Length];
            float[] previousBucketWeightArray = new float[baseC.Length];
            float[] currentBucketWeightArray = new float[baseC.Length];
            float[] followingBucketWeight = new float[baseC.Length];
                        
            // Both limits are a pixel's right edge, the first pixel's and the last pixel's. A
            // bucket must therefore start at or after the first pixel's right edge and end within
            // the last pixel's. Buckets failing this keep index 0 and all weights 0.
            float minSmoothDerBaz = spectrometerWavelengths[0] + sizeOfPixel(C0, C1, C2, C3, C4, C5, 0) / 2;
            float maxSmoothDerBaz = spectrometerWavelengths[spectrometerWavelengths.Length - 1] + sizeOfPixel(C0, C1, C2, C3, C4, C5, spectrometerWavelengths.Length - 1) / 2;
            
            float left_c_range = (float)0.0;
            float right_c_range = (float)0.0;
            
            float baz_ = (float)0.0;
            float baz_space = (float)0.0;                        
            float left_baz_range = (float)0.0;
            float right_baz_range = (float)0.0;
            
            float poprzedni_baz_ = (float)0.0;
            float poprzedni_baz_space = (float)0.0;
            float left_poprzedni_baz_range = (float)0.0;
            float right_poprzedni_baz_range = (float)0.0;

            float nastepny_baz_ = (float)0.0;
            float nastepny_baz_space = (float)0.0;
            float left_nastepny_baz_range = (float)0.0;
            float right_nastepny_baz_range = (float)0.0;
            ushort pixelIndex = 1;

            for (int i = 0; i < baseC.Length; ++i)
            {
                left_c_range = baseC[i] - halfBucketWidth;
                right_c_range = baseC[i] + halfBucketWidth;
                
                //because for example C_8nm - is not including last pixel
                if (left_c_range >= minSmoothDerBaz && right_c_range <= maxSmoothDerBaz)
                {
                    // Finds the first pixel j whose left neighbour reaches into the bucket and
                    // records the weights of pixels j - 1, j and j + 1. j stops before the last
                    // pixel so that j + 1 stays valid. The poprzedni_ values describe pixel j - 1
                    // and the nastepny_ values describe pixel j + 1.
                    for (ushort j = pixelIndex; j < spectrometerWavelengths.Length-1; ++j)
                    {
                        poprzedni_baz_space = sizeOfPixel(C0, C1, C2, C3, C4, C5, j - 1);
                        poprzedni_baz_ = spectrometerWavelengths[j-1];
                        left_poprzedni_baz_range = poprzedni_baz_ - poprzedni_baz_space/2;
                        right_poprzedni_baz_range = poprzedni_baz_ + poprzedni_baz_space/2;

                        if (right_poprzedni_baz_range >= left_c_range)
                        {
                            baz_space = sizeOfPixel(C0, C1, C2, C3, C4, C5, j);
            
                            baz_ = spectrometerWavelengths[j];
                            left_baz_range = baz_ - baz_space/2;
                            right_baz_range = baz_ + baz_space/2;
            
                            nastepny_baz_space = sizeOfPixel(C0, C1, C2, C3, C4, C5, j + 1);
            
                            nastepny_baz_ = spectrometerWavelengths[j+1];
                            left_nastepny_baz_range = nastepny_baz_ - nastepny_baz_space/2;
                            right_nastepny_baz_range = nastepny_baz_ + nastepny_baz_space/2;

                            indexesOfPixelsCloseToeachBucket[i] = j;
                 
                            previousBucketWeightArray[i] = GetPixelWeightForInterpolation(left_c_range, right_c_range, left_poprzedni_baz_range, right_poprzedni_baz_range, poprzedni_baz_space);

                            currentBucketWeightArray[i] = GetPixelWeightForInterpolation(left_c_range, right_c_range, left_baz_range, right_baz_range, baz_space);
            
                            followingBucketWeight[i] = GetPixelWeightForInterpolation(left_c_range, right_c_range, left_nastepny_baz_range, right_nastepny_baz_range, nastepny_baz_space);

                            //Slight efficiency improvement, for next closest pixel calculation do not start from beginning of the wavelength array
                            pixelIndex =(ushort) (j - 1);                 
                            break;
                        }//if(right_poprzedni_baz_range >= left_c_range)
                    }//for
                }//if
            }//for

            
            for (int i = 0; i < baseC.Length; ++i)
            {
                //if we are not extrapolating
                if (indexesOfPixelsCloseToeachBucket[i] - 1 >= 0 && indexesOfPixelsCloseToeachBucket[i] + 1 <= 255)
                {
                    // Sums the three pixels' smoothed values times their weights. 255 caps the
                    // index the following pixel may use, so a recorded index of 255 or more drops
                    // that pixel in the next branch.
                    interpolatedDerivativeAbsorbanceSpectra[i] = smoothedDerivativeAbsorbanceSpectra[indexesOfPixelsCloseToeachBucket[i] - 1] * previousBucketWeightArray[i]+
                    smoothedDerivativeAbsorbanceSpectra[indexesOfPixelsCloseToeachBucket[i]] * currentBucketWeightArray[i]+
                    smoothedDerivativeAbsorbanceSpectra[indexesOfPixelsCloseToeachBucket[i] + 1] * followingBucketWeight[i];
                }
                
                else if (indexesOfPixelsCloseToeachBucket[i] - 1 >= 0 && indexesOfPixelsCloseToeachBucket[i] + 1 > 255 )
                {
                    interpolatedDerivativeAbsorbanceSpectra[i] = smoothedDerivativeAbsorbanceSpectra[indexesOfPixelsCloseToeachBucket[i] - 1] * previousBucketWeightArray[i] +
                   smoothedDerivativeAbsorbanceSpectra[indexesOfPixelsCloseToeachBucket[i]] * currentBucketWeightArray[i]    ;
                                       
                }
                else if(indexesOfPixelsCloseToeachBucket[i] - 1 < 0 )
                {                
                    // Reached only for index 0, which includes every bucket skipped above. Their
                    // zero weights give 0 unless the smoothed values are not finite.
                    interpolatedDerivativeAbsorbanceSpectra[i] = smoothedDerivativeAbsorbanceSpectra[indexesOfPixelsCloseToeachBucket[i]] * currentBucketWeightArray[i] +
                   smoothedDerivativeAbsorbanceSpectra[indexesOfPixelsCloseToeachBucket[i] + 1] * followingBucketWeight[i];
                }
                // A float differs from itself only when it is NaN, for example 0 times an infinite
                // value; such buckets are set to 0.
                if (interpolatedDerivativeAbsorbanceSpectra[i] != interpolatedDerivativeAbsorbanceSpectra[i])
                {
                    interpolatedDerivativeAbsorbanceSpectra[i] = 0;
                }
                
            	if (double.IsNaN(interpolatedDerivativeAbsorbanceSpectra[i]))
                {
                    interpolatedDerivativeAbsorbanceSpectra[i] = 0;
                }

            }//for
        }
    }
}
