/*
 * Writes timestamped messages, optional call stacks and exception details through
 * System.Diagnostics.Trace, so the text goes to whatever trace listeners are registered, such as
 * FileWriterTraceListener. Each public method is marked Conditional("TRACE") and its calls vanish
 * from callers built without TRACE. The overloads funnel into WriteLine(message, appendStackTrace)
 * or WriteException(exception), and every entry ends with a blank line, so entries in the log are
 * separated by an empty line.
 */
using System;
using System.Diagnostics;

namespace DALDARA.Mobile.Foundation
{

	/// <summary>
	/// This class can be used for writing out application stack traces
	/// </summary>
	public static class TraceEx
	{
		/// <summary>
		/// Checks for a condition and displays a message if the condition is false
		/// </summary>
		/// <param name="condition">Condition that is checked</param>
		/// <param name="message">Text that is displayed if the condition fails</param>
		[Conditional("TRACE")]
		public static void Assert(bool condition, string message)
		{
			if (!condition)
			{
				Fail(message);
			}
		}

		/// <summary>
		/// Perform an immediate failure with the specified message
		/// </summary>
		/// <param name="message">The message that should be displayed</param>
		[Conditional("TRACE")]
		public static void Fail(string message)
		{
			// The message and its stack trace are logged first; Trace.Fail then reports the
			// failure to the listeners.
			WriteLine(message);
			Trace.Fail(message);
		}

		/// <summary>
		/// Write out the given line (with the current stack trace)
		/// </summary>
		/// <param name="message">
		/// The message that should be written out
		/// </param>
		[Conditional("TRACE")]
		public static void WriteLine(string message)
		{
			WriteLine(message, true);
		}

		/// <summary>
		/// Write out the given line (with the current stack trace if requested)
		/// </summary>
		/// <param name="message">
		/// The message that should be written out
		/// </param>
		/// <param name="appendStackTrace">
		/// If true, the current stack trace will be appended to the message.
		/// </param>
		[Conditional("TRACE")]
		public static void WriteLine(string message, bool appendStackTrace)
		{
			// Each entry begins with the local time in the current culture's default format, then
			// ": " and the message, for example "<date time>: Sync started".
			Trace.WriteLine(DateTime.Now.ToString() + ": " + message);
			if (appendStackTrace)
			{
				//write out the stack trace
				WriteStackTrace();
			}
			// Trace a blank line
			Trace.WriteLine("");
		}

		/// <summary>
		/// Write out the given line (only if the condition is true), with the
		/// current stack trace
		/// </summary>
		/// <param name="condition">
		/// The condition that determines if the message should be written out.
		/// </param>
		/// <param name="message">
		/// The message that should be written out
		/// </param>
		[Conditional("TRACE")]
		public static void WriteLineIf(bool condition, string message)
		{
			if (condition)
			{
				// Like WriteLine(message), the two-argument form always appends the stack trace.
				WriteLine(message, true);
			}
		}

		/// <summary>
		/// Write out the given line (only if the condition is true), with the
		/// current stack trace (if requested)
		/// </summary>
		/// <param name="condition">
		/// The condition that determines if the message should be written out.
		/// </param>
		/// <param name="message">
		/// The message that should be written out
		/// </param>
		/// <param name="appendStackTrace">
		/// If true, the current stack trace will be appended to the message.
		/// </param>
		[Conditional("TRACE")]
		public static void WriteLineIf(bool condition, string message, bool appendStackTrace)
		{
			if (condition)
			{
				WriteLine(message, appendStackTrace);
			}
		}

		/// <summary>
		/// Outputs an exception to the trace file
		/// </summary>
		/// <param name="exception">The exception to output</param>
		[Conditional("TRACE")]
		public static void WriteException(Exception exception)
		{
			//stack trace entries are separated by line breaks
			string[] stackTraceLines;
			DateTime currentDateTime = DateTime.Now;
			// Uses the same header as WriteLine, with the exception's own message as the text;
			// each non-blank stack trace line follows with a "->" prefix.
			Trace.WriteLine(currentDateTime.ToString() + ": " + exception.Message);

			// A null exception, or one whose StackTrace is null because it was never thrown, makes
			// this method throw NullReferenceException.
			stackTraceLines = exception.StackTrace.Split('\r', '\n');

			foreach (string currentLine in stackTraceLines)
			{
				//any non-blank entries
				if (currentLine.Length > 0)
				{
					Trace.WriteLine("->" + currentLine);
				}
			}
			Trace.WriteLine("");
		}

		/// <summary>
		/// Outputs an exception and message to the trace file
		/// </summary>
		/// <param name="exception">The exception to output</param>
		/// <param name="message">A message to outuput with the exception</param>
		[Conditional("TRACE")]
		public static void WriteException(Exception exception, string message)
		{
			// With a message, two timestamped lines precede the stack trace: first the caller's
			// message, then the exception's message.
			Trace.WriteLine(DateTime.Now.ToString() + ": " + message);
			WriteException(exception);
		}

		/// <summary>
		/// Writes out the exception to the trace file if the condition is true 
		/// </summary>
		/// <param name="condition">Condition for writing the exception</param>
		/// <param name="exception">The exception to output</param>
		[Conditional("TRACE")]
		public static void WriteExceptionIf(bool condition, Exception exception)
		{
			if (condition)
			{
				WriteException(exception);
			}
		}

		/// <summary>
		/// Writes out the exception and message to the trace file if the condition is true 
		/// </summary>
		/// <param name="condition">Condition for writing the exception</param>
		/// <param name="exception">The exception to output</param>
		/// <param name="message">A message to outuput with the exception</param>
		[Conditional("TRACE")]
		public static void WriteExceptionIf(bool condition, Exception exception, string message)
		{
			if (condition)
			{
				WriteException(exception, message);
			}
		}

		/// <summary>
		/// Write the current stack trace to the current trace listeners
		/// </summary>
		private static void WriteStackTrace()
		{
			// The exception is thrown and caught here; the stack text comes from the current thread's stack.
			try
			{
				//create an exception
				throw new ApplicationException();
			}
			catch (ApplicationException)
			{
				//output all stack trace entries, except for the actual method 
				//(i.e. any entry that contains TraceEx.)

				//stack trace entries are separated by line breaks
				string[] stackTraceLines;

				// The filter below drops every frame whose text contains the TraceEx type name, so
				// the written stack starts at the code that called TraceEx.
				stackTraceLines = new StackTrace(true).ToString().Split('\r', '\n');

				foreach (string currentLine in stackTraceLines)
				{
					//any non-blank entries
					if (currentLine.Length > 0)
					{
						//and where we aren't writing out the stack trace for this function
						if (currentLine.IndexOf("DALDARA.Mobile.Foundation.TraceEx", StringComparison.Ordinal) == -1)
						{
							// Frames carry the same "->" prefix as in WriteException, so both
							// kinds of stack look alike in the log.
							Trace.WriteLine("->" + currentLine);
						}
					}
				}
			}
		}
	}

}
