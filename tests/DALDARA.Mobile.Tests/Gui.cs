using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// One GUI thread for the tests, with a message loop and MainDispatcher started on it, as the
	/// program's start does
	/// </summary>
	internal static class Gui
	{
		private static readonly Control s_control;

		public static readonly int ThreadId;

		static Gui()
		{
			ManualResetEvent ready = new ManualResetEvent(false);
			Control control = null;
			int threadId = 0;
			Thread thread = new Thread(delegate ()
			{
				// An error on the GUI thread is written out instead of opening a dialog that nobody closes.
				Application.ThreadException += delegate (object sender, ThreadExceptionEventArgs e) { Console.Error.WriteLine(e.Exception); };
				MainDispatcher.Start();
				control = new Control();
				control.CreateControl();
				threadId = Thread.CurrentThread.ManagedThreadId;
				ready.Set();
				Application.Run();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			ready.WaitOne();
			s_control = control;
			ThreadId = threadId;
		}

		public static void Invoke(Action action)
		{
			Exception error = null;
			s_control.Invoke(new MethodInvoker(delegate
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					error = e;
				}
			}));
			if (error != null)
			{
				throw new Exception(error.Message, error);
			}
		}

		/// <summary>
		/// Delivers a window message to the control as the windowing system does (Mono's XplatUI)
		/// </summary>
		public static void Send(Control control, int msg, int wParam, int lParam)
		{
			Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
			MethodInfo send = xplatUI.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
				new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
			send.Invoke(null, new object[] { control.Handle, Enum.ToObject(msgType, msg), new IntPtr(wParam), new IntPtr(lParam) });
		}
	}
}
