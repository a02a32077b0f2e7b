/*
 * Decides whether two text files have the same content by first comparing line counts, then
 * diffing them in 1000-line chunks. Any diff operation other than EQUAL gives false, and an
 * exception is logged and gives true.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.SourceControl.Ssms
{
    class Comparer
    {
        public static bool CheckEqualFileArrayByte(FileInfo first, FileInfo second)
        {
            try
            {
                long firstLines = 0;
                long secondLines = 0;
                int counter = 0;
                int firstFileCount = 0;
                // CountLines adds the lines it reads to the value passed in, so starting at zero
                // gives the plain total.
                firstFileCount = CountLines(first, firstFileCount);
                int secondFileCount = 0;
                secondFileCount = CountLines(second, secondFileCount);
                // Reads both files in 1000-line windows, reopening each file per pass, until
                // either running sum reaches its total. For example, files of 1500 and 3000 lines
                // stop on pass two at 1500 versus 2000.
                do
                {
                    var first1FileLines = File.ReadLines(first.FullName).Skip(counter).Take(1000);
                    var first2FileLines = File.ReadLines(second.FullName).Skip(counter).Take(1000);

                    firstLines = firstLines + first1FileLines.Count();
                    secondLines = secondLines + first2FileLines.Count();

                    counter += 1000 ;
                }while ((firstLines < firstFileCount) && (secondLines < secondFileCount));

              

                if (firstLines != secondLines)
                {
                    return false;
                }

                var firstFileBuilder = new StringBuilder();
                var secondFileBuilder = new StringBuilder();

                counter = 0;
                while (true)
                {
                    var first1FileLines = File.ReadLines(first.FullName).Skip(counter).Take(1000);
                    var first2FileLines = File.ReadLines(second.FullName).Skip(counter).Take(1000);

                    foreach (string content in first1FileLines.ToList())
                    {
                        firstFileBuilder.AppendLine(content);
                    }
                    foreach (string content in first2FileLines.ToList())
                    {
                        secondFileBuilder.AppendLine(content);
                    }
                    // Each window pair is diffed on its own, because both builders are cleared
                    // before the next window is appended.
                    var diffOutput = new SelsaRen.Common.MergeDiff.Algorithm.DiffMatchPatch().DiffMain(firstFileBuilder.ToString(), secondFileBuilder.ToString()).Where(d => d.operation != SelsaRen.Common.MergeDiff.Algorithm.Operation.EQUAL).ToArray();
                    if (diffOutput.Length != 0)
                    {
                        firstFileBuilder.Clear();
                        secondFileBuilder.Clear();
                        return false;
                    }
                    counter += 1000;

                    // Stops once the next window start is at or past both line totals, so the
                    // longer file is fully covered.
                    if (counter >= firstFileCount && counter >= secondFileCount)
                    {
                        break;
                    }
                    firstFileBuilder.Clear();
                    secondFileBuilder.Clear();
                }           
               
            }
            catch (Exception ex)
            {
                SC.LogHelper.LogException(String.Format("CheckEqualFileArrayByte: {0}", second.Name), ex);
                // A failure while reading or diffing counts as equal once it is logged.
                return true;
            }

            return true;
        }

        private static int CountLines(FileSystemInfo first, int lineCount)
        {
            using (var reader = File.OpenText(first.FullName))
            {
                while (reader.ReadLine() != null)
                {
                    lineCount++;
                }
            }

            return lineCount;
        }
    }
}
