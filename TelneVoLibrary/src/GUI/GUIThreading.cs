using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// Runs work and raises events on the thread that owns the controls involved.
	/// </summary>
	public static class GUIThreading
	{
		/// <summary>
		/// Queues the action on the control's thread when called from another thread, and runs it
		/// at once otherwise (also when the control has no window, so nothing can be queued).
		/// </summary>
		public static void BestInvokeAsync(Control control, Action action)
		{
			if (control.InvokeRequired && control.IsHandleCreated)
			{
				try
				{
					control.BeginInvoke(action);
					return;
				}
				catch (InvalidOperationException)
				{
					// The window has gone meanwhile.
				}
			}
			action();
		}

		public static void BestInvokeAsync<T>(Control control, Action<T> action, T arg)
		{
			BestInvokeAsync(control, () => action(arg));
		}

		/// <summary>
		/// Calls each subscriber in turn; one that belongs to a control (or another
		/// ISynchronizeInvoke) is called on that control's thread.
		/// </summary>
		public static void RaiseEvent(EventHandler handler, object sender)
		{
			if (handler == null)
				return;

			foreach (EventHandler each in handler.GetInvocationList())
				callOnSubscriberThread(each, () => each(sender, EventArgs.Empty));
		}

		public static void InvokeEvent<T>(EventHandler<T> handler, object sender, T args)
		{
			if (handler == null)
				return;

			foreach (EventHandler<T> each in handler.GetInvocationList())
				callOnSubscriberThread(each, () => each(sender, args));
		}

		private static void callOnSubscriberThread(Delegate subscriber, Action call)
		{
			ISynchronizeInvoke target = subscriber.Target as ISynchronizeInvoke;
			if (target != null && target.InvokeRequired)
				target.Invoke(call, null);
			else
				call();
		}

		/// <summary>
		/// On a thread that runs a message loop the wait keeps handling messages, so the windows
		/// stay painted; elsewhere it is a plain sleep.
		/// </summary>
		public static void Sleep(int milliseconds)
		{
			if (!Application.MessageLoop)
			{
				Thread.Sleep(milliseconds);
				return;
			}

			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(Math.Min(10, Math.Max(0, milliseconds - (int)watch.ElapsedMilliseconds)));
			}
		}
	}

	public static class ControlExtension
	{
		/// <summary>
		/// Runs the action on the control's thread and waits for it; on that thread, or without a
		/// window to run it on, it runs at once.
		/// </summary>
		public static void BestInvokeSync(this Control control, Action action)
		{
			if (control.InvokeRequired && control.IsHandleCreated)
			{
				try
				{
					control.Invoke(action);
					return;
				}
				catch (ObjectDisposedException) when (!control.IsHandleCreated)
				{
					// The window has gone meanwhile.
				}
			}
			action();
		}

		public static void BestInvokeSync<T>(this Control control, Action<T> action, T arg)
		{
			control.BestInvokeSync(() => action(arg));
		}

		public static void BestInvokeAsync(this Control control, Action action)
		{
			GUIThreading.BestInvokeAsync(control, action);
		}

		public static void SuspendLayout(this IEnumerable<Control> controls)
		{
			foreach (Control each in controls)
				each.SuspendLayout();
		}

		public static void ResumeLayout(this IEnumerable<Control> controls, bool performLayout)
		{
			foreach (Control each in controls)
				each.ResumeLayout(performLayout);
		}

		public static void PerformLayout(this IEnumerable<Control> controls)
		{
			foreach (Control each in controls)
				each.PerformLayout();
		}

		/// <summary>
		/// Removes every handler of the item's Click event, whoever added it.
		/// </summary>
		public static void ClearClickEventHandlers(this ToolStripItem item)
		{
			// The event key is a private static field: "EventClick" in .NET, "ClickEvent" in Mono.
			FieldInfo keyField = null;
			foreach (string name in new[] { "EventClick", "ClickEvent" })
			{
				keyField = typeof(ToolStripItem).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
				if (keyField != null)
					break;
			}
			if (keyField == null)
				throw new MissingFieldException(typeof(ToolStripItem).FullName, "EventClick");

			object key = keyField.GetValue(null);
			EventHandlerList events = (EventHandlerList)typeof(Component)
				.GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item, null);
			events.RemoveHandler(key, events[key]);
		}
	}
}
