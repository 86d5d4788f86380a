/*
 * A TraceListener that appends trace text to a UTF-8 file, by default ApplicationLog.txt in the
 * directory of the executing assembly. The file is not opened in the constructor: Write,
 * WriteLine, Flush and the Writer getter call EnsureWriter, which opens a StreamWriter on first
 * use and keeps it until Close or Dispose clears it, after which the next write opens the file
 * again in append mode. If opening fails, the file name is cleared and later output is dropped
 * without an error.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Implements a TraceListener that writes to a text file.
	/// </summary>
	public class FileWriterTraceListener : TraceListener
	{
		/// <summary>
		/// Instantiates a new <see cref="FileWriterTraceListener"/>
		/// </summary>
		public FileWriterTraceListener()
			: this(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ApplicationLog.txt"))
		{
		}

		/// <summary>
		/// Instantiates a new <see cref="FileWriterTraceListener"/>
		/// </summary>
		/// <param name="fileName">The file name to write the trace messages</param>
		public FileWriterTraceListener(string fileName)
			: this(fileName, string.Empty)
		{
		}

		/// <summary>
		/// Instantiates a new <see cref="FileWriterTraceListener"/>
		/// </summary>
		/// <param name="fileName">The file name to write the trace messages</param>
		/// <param name="name">The name of the writer</param>
		public FileWriterTraceListener(string fileName, string name)
			: base(name)
		{
			// Only null is rejected here; other bad names show up only when EnsureWriter first
			// tries to open the file.
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			//store the file name
			m_filename = fileName;
		}

		/// <summary>
		/// Gets the filename used by the FileWriterTraceListener
		/// </summary>
		public string FileName
		{
			get
			{
				return m_filename;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="TextWriter"/> that receives the debugging and 
		/// tracing output 
		/// </summary>
		public TextWriter Writer
		{
			get
			{
				// Try to allocate if it doesn't exist
				EnsureWriter();
				return m_writer;
			}
			set
			{
				m_writer = value;
			}
		}

		/// <summary>
		/// Writes the given message
		/// </summary>
		/// <param name="message">
		/// The message that should be written to the output text file
		/// </param>
		public override void Write(string message)
		{
			if (EnsureWriter())
			{
				if (NeedIndent)
				{
					WriteIndent();
				}
				m_writer.Write(message);
			}
		}

		/// <summary>
		/// Writes the given line.  The line may be indented if indentation 
		/// is enabled.
		/// </summary>
		/// <param name="message">
		/// The message, which may be indented, that should be written to the output
		/// text file
		/// </param>
		public override void WriteLine(string message)
		{
			if (EnsureWriter())
			{
				if (NeedIndent)
				{
					WriteIndent();
				}
				m_writer.WriteLine(message);
				// NeedIndent is set after each full line so the next write starts with the current
				// indentation; a bare Write leaves it unchanged, so consecutive Write calls
				// continue on one line.
				NeedIndent = true;
			}
		}

		/// <summary>
		/// Close the output stream and release resources
		/// </summary>
		public override void Close()
		{
			// Make sure the buffer is emptied and close the file
			if (m_writer != null)
			{
				m_writer.Close();
			}
			// Clearing the field lets a later write reopen the file through EnsureWriter instead
			// of using a closed writer.
			m_writer = null;
		}

		/// <summary>
		/// Flushes the output buffer to disk
		/// </summary>
		public override void Flush()
		{
			// Make sure the buffer is written out
			if (EnsureWriter())
			{
				// Because EnsureWriter runs first, calling Flush when no writer is open creates or
				// opens the log file.
				m_writer.Flush();
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the FileWriterTraceListener
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to releases
		/// only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Close the file gracefully
				if (m_writer != null)
				{
					m_writer.Dispose();
				}
				m_writer = null;
			}
		}

		/// <summary>
		/// Ensures the writer is created
		/// </summary>
		/// <returns>
		/// true if the writer is instantiated; false otherwise.
		/// </returns>
		protected bool EnsureWriter()
		{
			// result starts true for the case where a writer already exists; it becomes false once
			// a writer has to be created, and true again only when the StreamWriter is built.
			bool result = true;
			//if the writer is not instantiated
			if (m_writer == null)
			{
				result = false;

				//if there is no file to write to
				if (m_filename == null)
				{
					// A null name means an earlier attempt failed, so nothing touches the file
					// system again.
					return result;
				}

				//attempt to retrieve the full filename
				string newFilename = Path.GetFullPath(m_filename);
				string newPath = Path.GetDirectoryName(newFilename);
				string newFile = Path.GetFileName(newFilename);

				// Try up to 2 times to make a writer as result of this method
				for (int i = 0; i < 2; i++)
				{
					// The writer appends, writes UTF-8 without a byte order mark and buffers 4096
					// bytes, so output may stay in memory until Flush or Close.
					try
					{
						// Create a file for output
						m_writer = new StreamWriter(newFilename, true, new System.Text.UTF8Encoding(false), 4096);

						// Set the output to success
						result = true;

					}
					// Make sure an IO exception isn't the source of our problem
					catch (IOException)
					{

						// The file name is invalid, so attempt to use a Guid
						// as a new filename, by appending the Guid to the current filename

						newFile = Guid.NewGuid().ToString() + newFile;
						// After an IOException the next attempt prefixes a new GUID to the file
						// name in the same directory, for example "<guid>ApplicationLog.txt"; the
						// loop allows at most one such retry.
						newFilename = Path.Combine(newPath, newFile);
						continue;
					}
					// If there was another error, don't attempt a retry       
					catch (Exception)
					{
						//do nothing
					}

					// Break out of the loop since an exception did not occur
					break;
				}
				//if the writer was not instantiated, it could be that the file isn't a
				//valid filename
				if (!result)
				{
					// If both attempts fail, or any non-IO exception occurs, the name is cleared,
					// so every later EnsureWriter call returns false at once and the listener
					// stays silent.
					m_filename = null;
				}
			}
			return result;
		}

		/// <summary>
		/// The file name of the log file.
		/// </summary>
		private string m_filename;

		/// <summary>
		/// The text writer for the log file
		/// </summary>
		private TextWriter m_writer;
	}
}
