/*
 * Counts and trims the lines of a text file, such as a log. Truncate keeps the last N lines: it
 * counts them with Lines, reads past the surplus at the start with a StreamReader and rewrites the
 * file with the rest. Both methods catch every exception and log it through TraceEx; Lines then
 * returns 0.
 */
using System;
using System.IO;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Utility for dealing with text files
	/// </summary>
	public static class TextFile
	{
		/// <summary>
		/// Gets the number of lines in a text file
		/// </summary>
		/// <param name="fileName">Fully qualified path and file name for the text file.</param>
		/// <returns>The number of lines in the file</returns>
		public static int Lines(string fileName)
		{
			try
			{
				int fileLines = 0;

				// Check if file exists
				if (File.Exists(fileName))
				{
					// Read the file as binary with read-only access to
					//not lock other I/O
					const int bufferSize = 4196;
					byte[] buffer = new byte[bufferSize];

					using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, buffer.Length))
					{
						// Read the file
						int readData;

						while ((readData = fileStream.Read(buffer, 0, buffer.Length)) > 0)
						{
							for (int i = 0; i < readData; i++)
							{
								// Count CR
								if (buffer[i] == 0x0D)
								{
									// Only carriage return bytes count, so "a\r\nb\r\n" gives 2,
									// "a\r\nb" gives 1, and a file with LF-only line ends gives 0.
									fileLines++;
								}
							}
						}
					}
				}
				// Return the number of lines found
				return fileLines;
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
				return 0;
			}
		}

		/// <summary>
		/// Truncates a text file to the indicated number of lines
		/// </summary>
		/// <param name="fileName">Fully qualified text file name</param>
		/// <param name="lines">The number of lines to preserve</param>
		public static void Truncate(string fileName, int lines)
		{
			try
			{
				// Check if the file exists
				if (File.Exists(fileName))
				{
					// Find out how many lines there are
					int fileLines = Lines(fileName);

					// Should we truncate?
					if (fileLines > lines)
					{
						// How many lines should we get rid of
						int skipLines = fileLines - lines;
						// With 120 counted lines and lines = 100, skipLines is 20: the first 20
						// lines are read and dropped, and the remaining 100 are written back.
						string dataRead = null;

						// Read the file
						using (StreamReader reader = new StreamReader(fileName))
						{
							// Read the number of lines we are going to skip
							for (int i = 0; i < skipLines; i++)
							{
								// Have we hit the end of the file while seeking?
								if (reader.ReadLine() == null)
								{
									// If the reader reaches the end while skipping, the file is
									// left unchanged.
									return;
								}
							}
							// Now read all remaining data
							dataRead = reader.ReadToEnd();
						}
						// Write the output
						using (StreamWriter writer = new StreamWriter(fileName, false))
						{
							// The false argument makes the writer replace the file's contents
							// rather than append to them.
							writer.Write(dataRead);
						}
					}
				}
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
			}
		}

	}
}
