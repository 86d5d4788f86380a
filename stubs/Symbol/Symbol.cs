/*
 * Stand-in for the handheld maker's barcode SDK (Symbol, Symbol.Barcode), which exists only on
 * its devices. It stands for a device without a built-in scanner: opening the Reader fails, as the
 * SDK's does when no scanner is present. Only the members the application uses are declared.
 */
using System;

namespace Symbol
{
	public enum Results
	{
		SUCCESS = 0,
		FAILURE = 1
	}
}

namespace Symbol.Barcode
{
	public enum ReaderDataTypes
	{
		Text
	}

	public enum ReaderDataLengths
	{
		DefaultText = 2710
	}

	public class ReaderData : IDisposable
	{
		public ReaderData(ReaderDataTypes type, ReaderDataLengths length)
		{
		}

		public Results Result { get; internal set; } = Results.FAILURE;
		public string Text { get; internal set; } = "";
		public bool IsPending { get; internal set; }

		public void Dispose()
		{
		}
	}

	public class Reader : IDisposable
	{
		/// <summary>
		/// Opens the built-in scanner; this device has none.
		/// </summary>
		public Reader()
		{
			throw new InvalidOperationException("No barcode reader found on this device");
		}

		public event EventHandler ReadNotify;

		public ReaderInfo Info { get; } = new ReaderInfo();
		public ReaderActions Actions { get; } = new ReaderActions();
		public ReaderParameters Parameters { get; } = new ReaderParameters();

		public ReaderData GetNextReaderData()
		{
			return null;
		}

		public void Dispose()
		{
		}

		public class ReaderInfo
		{
			public bool IsSimulating { get; internal set; }
		}

		public class ReaderActions
		{
			public void Enable() { }
			public void Disable() { }
			public void Flush() { }
			public void Read(ReaderData data) { }
		}

		public class ReaderParameters
		{
			public FeedbackParameters Feedback { get; } = new FeedbackParameters();
		}

		public class FeedbackParameters
		{
			public SuccessFeedback Success { get; } = new SuccessFeedback();
		}

		public class SuccessFeedback
		{
			public int BeepTime { get; set; }
			public string WaveFile { get; set; }
		}
	}
}
