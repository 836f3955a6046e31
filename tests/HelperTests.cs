/*
 * Checks the helper math, the star charts, the help file and the log. A 3×3 matrix of direction
 * cosines must invert, and a singular one must be refused. Each chart star's coordinates must
 * agree with its display label, the PDF help must sit in the driver's folder, and Logger must
 * append lines to a file on the desktop.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace ASCOM.EncoderDsc.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Builds one SDirectionCosines from three values; the tests write each matrix as an array
        /// of three of these.
        /// </summary>
        private static SDirectionCosines Column(double a_l, double a_m, double a_n)
        {
            SDirectionCosines column;
            column.l = a_l;
            column.m = a_m;
            column.n = a_n;
            return column;
        }

        [Fact]
        public void MatrixInversionGivesTheInverse()
        {
            // Needs a row swap: the first column's first entry is zero
            SDirectionCosines[] matrix = { Column(0, 2, 1), Column(1, 0, 3), Column(2, 1, 0) };
            // Multiplying by the inverse must give the identity to nine decimal places.
            SDirectionCosines[] product = EncoderDscAppHelper.MatrixMult3x3(matrix, EncoderDscAppHelper.InvertMatrix(matrix));
            double[,] expected = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(expected[i, 0], product[i].l, 9);
                Assert.Equal(expected[i, 1], product[i].m, 9);
                Assert.Equal(expected[i, 2], product[i].n, 9);
            }
        }

        [Fact]
        public void SingularMatrixIsRefused()
        {
            // The second column is twice the first, so the determinant is zero.
            SDirectionCosines[] matrix = { Column(1, 2, 3), Column(2, 4, 6), Column(0, 1, 1) };
            Assert.Throws<DriverMathException>(() => EncoderDscAppHelper.InvertMatrix(matrix));
        }

        [Fact]
        public void EachChartStarLiesWhereItsLabelSays()
        {
            // Groups: hours, minutes and seconds of right ascension, then the sign, degrees,
            // minutes and seconds of declination.
            Regex label = new Regex(@"(\d+)h (\d+)m ([\d.]+)s ([+-])(\d+)° (\d+)' (\d+)""");
            foreach (ConstellationData chart in new AlignmentStarTable().ConstTable.Values)
            {
                foreach (AlignmentStar star in chart.StarList)
                {
                    GroupCollection g = label.Match(star.DisplayText).Groups;
                    // Hours go to radians by π/12, since an hour is 15 degrees; for example 1h 30m
                    // 0s is 1.5 × π/12 ≈ 0.3927 rad.
                    double dRightAscension = (int.Parse(g[1].Value) + int.Parse(g[2].Value) / 60.0 + double.Parse(g[3].Value, CultureInfo.InvariantCulture) / 3600.0) * Math.PI / 12.0;
                    double dDeclination = (g[4].Value == "-" ? -1 : 1) * (int.Parse(g[5].Value) + int.Parse(g[6].Value) / 60.0 + int.Parse(g[7].Value) / 3600.0) * Math.PI / 180.0;
                    // Within 20 arcseconds
                    Assert.True(Math.Abs(dRightAscension - star.RightAscension) < 1e-4, star.DisplayText);
                    Assert.True(Math.Abs(dDeclination - star.Declination) < 1e-4, star.DisplayText);
                }
            }
        }

        [Fact]
        public void HelpDocumentStandsBesideTheDriver()
        {
            // The setup window's Help button looks in the folder of the driver's code base
            string folder = Path.GetDirectoryName(new Uri(typeof(Telescope).Assembly.CodeBase).LocalPath);
            byte[] start = new byte[5];
            using (FileStream file = File.OpenRead(Path.Combine(folder, "EncoderDscHelp.pdf")))
            {
                // Only the first five bytes are needed to check the PDF signature.
                file.Read(start, 0, 5);
            }
            Assert.Equal("%PDF-", System.Text.Encoding.ASCII.GetString(start));
        }

        [Fact]
        public void LogAppendsATimeStampedLine()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            Directory.CreateDirectory(desktop);
            string file = Path.Combine(desktop, "EncoderDSC_Log.txt");
            // Deleting first means the two lines read back can only come from these two calls.
            File.Delete(file);

            Logger.Log("first");
            Logger.Log("second");

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            // A date of two, two and four digits, then 12-hour time with milliseconds and AM or
            // PM, then the message.
            Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d\.\d{3} (AM|PM): second$", lines[1]);
        }
    }
}
