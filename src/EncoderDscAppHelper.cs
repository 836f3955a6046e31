/*
 * Provides the vector and matrix math that turns azimuth/altitude angles into unit direction
 * vectors and back, and that builds and applies 3x3 transforms between them. Each matrix is an
 * array of three SDirectionCosines, each element holding one column whose l, m and n are rows 0, 1
 * and 2; InvertMatrix, MatrixMult3x3 and MatrixMult3x1 all read and write that layout. Angles are
 * in radians, and the degree and hour helpers convert with the fixed factors. A singular matrix or
 * a zero-length vector raises DriverMathException.
 */
using System;
using ASCOM.Utilities;

namespace ASCOM.EncoderDsc
{
	// Helper functions and constants for coordinate transformations.

	internal class EncoderDscAppHelper
	{
		public const double TWOPI				= 6.283185307;
		public const double SIDEREAL_PER_SOLAR	= 1.002738;
		public const double RADPERDEG			= 0.01745329252;
		/// <summary>
		/// Radians per hour of angle, i.e. 15 degrees, so HrsToRad(6) gives about 1.5708.
		/// </summary>
		public const double RADPERHR			= 0.2617993878;

		public static SDirectionCosines[] InvertMatrix(SDirectionCosines[] a_regMatrix)
		{
			double[,] matrixA = new double[3,6];
			SDirectionCosines[] regMatrix = new SDirectionCosines[3];
			double tmp;

			// Copy A and concatenate it with the identity matrix I
			// We then apply a series of reduction steps to transform
			// [ A | I ] into [ I | A^-1].

			for(int i=0; i<3; i++)
			{
				matrixA[0,i] = a_regMatrix[i].l;
				matrixA[1,i] = a_regMatrix[i].m;
				matrixA[2,i] = a_regMatrix[i].n;
			}
			for(int i=3; i<6; i++)
			{
				for(int j=0; j<3; j++)
				{
					matrixA[j,i] = 0.0;
				}
			}
			matrixA[0,3] = 1.0;
			matrixA[1,4] = 1.0;
			matrixA[2,5] = 1.0;
			// Swapping in the row with the largest magnitude in column i keeps the divisor as
			// large as possible and limits rounding error.
			for(int i=0; i<3; i++)
			{
				// Pivot
				int greatestPivotRow = i;
				for(int r=i+1; r<3; r++)
				{
					if( Math.Abs(matrixA[r,i]) > Math.Abs(matrixA[greatestPivotRow,i]) )
					{
						greatestPivotRow = r;
					}
				}
				if(greatestPivotRow != i)
				{
					for(int j=0; j<6; j++)
					{
						tmp = matrixA[i,j];
						matrixA[i,j] = matrixA[greatestPivotRow,j];
						matrixA[greatestPivotRow,j] = tmp;
					}
				}
				// Normalize row
				tmp = matrixA[i,i];
				// A pivot below 1E-5, even after the swap, means the matrix is singular or nearly
				// so, and the inversion stops rather than divide by it.
				if( Math.Abs(tmp) < 1E-5 )
				{
					throw new DriverMathException("Error during matrix inversion process: normalizing using a zero value!");
				}
				// Starting at column i is enough because the entries left of the diagonal in this
				// row are already zero.
				for(int k=i; k<6; k++)
				{
					matrixA[i,k] = matrixA[i,k] / tmp;
				}
				// Reduction
				for(int r=0; r<3; r++)
				{
					if( r != i )
					{
						tmp = matrixA[r,i];
						for(int k=i; k<6; k++)
						{
							matrixA[r,k] = matrixA[r,k] - matrixA[i,k] * tmp;
						}
					}
				}
			}

			// Copy remaining output into result	
			for(int i=0; i<3; i++)
			{
				// Columns 3 to 5 now hold the inverse; column i+3 becomes output element i,
				// keeping the one-column-per-element layout.
				regMatrix[i].l = matrixA[0,i+3];
				regMatrix[i].m = matrixA[1,i+3];
				regMatrix[i].n = matrixA[2,i+3];
			}

			return regMatrix;
		}

		// In radian
		public static SDirectionCosines CoordsToCosines(double a_dAzimuth, double a_dAltitude)
		{
			SDirectionCosines workCosines;

			double cosineAlt = Math.Cos(a_dAltitude);
			double sineAlt = Math.Sin(a_dAltitude);
			double cosineAz = Math.Cos(a_dAzimuth);
			double sineAz = Math.Sin(a_dAzimuth);

			// Example: azimuth 0 and altitude 0 give (1, 0, 0), and altitude pi/2 gives (0, 0, 1)
			// for any azimuth.
			workCosines.l = cosineAlt * cosineAz;
			workCosines.m = cosineAlt * sineAz;
			workCosines.n = sineAlt;
			return workCosines;
		}

		// In radian
		public static void CosinesToCoords(SDirectionCosines a_cosines,
			out double a_dAzimuth, out double a_dAltitude)
		{
			// Normalizing first keeps n within [-1, 1] for Asin; a zero vector throws
			// DriverMathException.
			a_cosines = Normalize(a_cosines);

			a_dAzimuth = Math.Atan2(a_cosines.m, a_cosines.l);
			// Atan2 returns values in (-pi, pi], and negative results are lifted into [0, 2pi): l
			// = 0, m = -1 gives -pi/2, then about 4.712.
			while(a_dAzimuth < 0.0)
			{
				a_dAzimuth += TWOPI;
			}
			a_dAltitude = Math.Asin( a_cosines.n );
		}

		public static double DegToRad(double deg)
		{
			return deg * RADPERDEG;
		}

		public static double RadToDeg(double rad)
		{
			return rad / RADPERDEG;
		}

		public static double HrsToRad(double hrs)
		{
			return hrs*RADPERHR;
		}

		public static double RadToHrs(double rad)
		{
			return rad / RADPERHR;
		}

		public static SDirectionCosines[] MatrixMult3x3(SDirectionCosines[] a_matrix1, SDirectionCosines[] a_matrix2)
		{
			SDirectionCosines[] result = new SDirectionCosines[3];
			for(int i=0; i<3; i++)
			{
				// Element i of the result is matrix1 times column i of matrix2, so the whole
				// result is matrix1 x matrix2 in the column layout.
				result[i].l = a_matrix1[0].l * a_matrix2[i].l +
							  a_matrix1[1].l * a_matrix2[i].m +
							  a_matrix1[2].l * a_matrix2[i].n;
				result[i].m = a_matrix1[0].m * a_matrix2[i].l +
							  a_matrix1[1].m * a_matrix2[i].m +
							  a_matrix1[2].m * a_matrix2[i].n;
				result[i].n = a_matrix1[0].n * a_matrix2[i].l +
							  a_matrix1[1].n * a_matrix2[i].m +
							  a_matrix1[2].n * a_matrix2[i].n;
			}
			return result;
		}

		public static SDirectionCosines MatrixMult3x1(SDirectionCosines[] a_matrix1, SDirectionCosines a_matrix2)
		{
			SDirectionCosines result;
			// Multiplies matrix1 by one column vector, the same product MatrixMult3x3 forms for
			// each column.
			result.l = a_matrix1[0].l * a_matrix2.l +
						  a_matrix1[1].l * a_matrix2.m +
						  a_matrix1[2].l * a_matrix2.n;
			result.m = a_matrix1[0].m * a_matrix2.l +
						  a_matrix1[1].m * a_matrix2.m +
						  a_matrix1[2].m * a_matrix2.n;
			result.n = a_matrix1[0].n * a_matrix2.l +
						  a_matrix1[1].n * a_matrix2.m +
						  a_matrix1[2].n * a_matrix2.n;
			return result;
		}

		public static SDirectionCosines CrossProduct(SDirectionCosines vector1, SDirectionCosines vector2)
		{
			SDirectionCosines result;
			result.l = (vector1.m * vector2.n) - (vector1.n * vector2.m);
			result.m = (vector1.n * vector2.l) - (vector1.l * vector2.n);
			result.n = (vector1.l * vector2.m) - (vector1.m * vector2.l);
			return result;
		}

		public static SDirectionCosines Normalize(SDirectionCosines a_vector)
		{
			SDirectionCosines _normalized;
			double _length = Math.Sqrt(a_vector.l*a_vector.l + a_vector.m*a_vector.m + a_vector.n*a_vector.n);
			if( _length<=0.0 )
			{
				throw new DriverMathException("Error: normalizing using a zero or negative value!");
			}
			_normalized.l = a_vector.l / _length;
			_normalized.m = a_vector.m / _length;
			_normalized.n = a_vector.n / _length;
			return _normalized;
		}

		public static int NormalizeTicks(int a_iEncoderTicks, int a_iEncoderMaxTicks)
		{
			// Wraps a count into [0, a_iEncoderMaxTicks): with a maximum of 8192, -5 gives 8187
			// and 8200 gives 8. The maximum must be positive for the loops to end.
			int result = a_iEncoderTicks;
			while(result < 0)
			{
				result += a_iEncoderMaxTicks;
			}
			while(result >= a_iEncoderMaxTicks)
			{
				result -= a_iEncoderMaxTicks;
			}

			return result;
		}
	}
}
