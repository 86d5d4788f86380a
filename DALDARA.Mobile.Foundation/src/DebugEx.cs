/*
 * Offers the same call shape as TraceEx for debug-only output. Every public method carries
 * Conditional("DEBUG"), so calls to it, together with their argument expressions, are removed when
 * the caller is built without DEBUG. WriteLine is the only method with a body; it reaches
 * WriteStackTrace, which gets the call stack as text by throwing and catching an exception and
 * then walks that text line by line.
 */
using System;
using System.Diagnostics;

namespace DALDARA.Mobile.Foundation
{

	/// <summary>
	/// This class can be used for writing out debug traces
	/// </summary>
	/// <remarks>
	/// All the traces are executed conditionally. Only when the constant /
	/// conditional compilation symbol 'Debug' is defined, will the traces
	/// be executed.
	/// </remarks>
	public static class DebugEx
	{
		/// <summary>
		/// Checks for a condition and displays a message if the condition is false
		/// </summary>
		/// <param name="condition">Condition that is checked</param>
		/// <param name="message">Text that is displayed if the condition fails</param>
		[Conditional("DEBUG")]
		public static void Assert(bool condition, string message)
		{
		}

		/// <summary>
		/// Perform an immediate failure with the specified message
		/// </summary>
		/// <param name="message">The message that should be displayed</param>
		[Conditional("DEBUG")]
		public static void Fail(string message)
		{
		}

		/// <summary>
		/// Write out the given line. Also, the stack trace is written
		/// </summary>
		/// <param name="message">
		/// The message that should be written out
		/// </param>
		[Conditional("DEBUG")]
		public static void WriteLine(string message)
		{
			WriteStackTrace();
		}

		/// <summary>
		/// Write out the given line (only if the condition is true)
		/// </summary>
		/// <param name="condition">
		/// The condition that decides, whether the stack traces should be written out
		/// </param>
		/// <param name="message">
		/// The message that should be written out
		/// </param>
		[Conditional("DEBUG")]
		public static void WriteLineIf(bool condition, string message)
		{
		}

		/// <summary>
		/// Write the current stack trace to the current trace listeners
		/// </summary>
		private static void WriteStackTrace()
		{
			// The throw and catch exist only to get a StackTrace string for the current point of
			// execution.
			try
			{
				//create an exception to generate a stack trace
				throw new ApplicationException();
			}
			catch (ApplicationException ex)
			{
				//stack trace entries are separated by line breaks
				string[] stackTraceLines;

				// Splitting on both '\r' and '\n' turns each CRLF pair into an empty entry between
				// the two characters, which is why the loop skips zero-length lines.
				stackTraceLines = ex.StackTrace.Split('\r', '\n');

				foreach (string currentLine in stackTraceLines)
				{
					//any non-blank entries
					if (currentLine.Length > 0)
					{
						currentLine.IndexOf("DALDARA.Mobile.Foundation.DebugEx", StringComparison.Ordinal);
					}
				}
			}
		}
	}
}
