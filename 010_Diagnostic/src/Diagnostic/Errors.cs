using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Diagnostic
{
	/// <summary>
	/// Entry point for error and warning reports of every part. Errors go to the Support service
	/// through SupportService.SendError; errors and warnings are both kept in a short log that is
	/// sent with the diagnostic data.
	/// </summary>
	public static class Errors
	{
		const int MaxLogLines = 100;
		static readonly Queue<string> Log = new Queue<string>();

		public static void OnError(object sender, Exception ex)
		{
			if(ex == null)
				return;
			Keep("ERROR", sender, ex.GetType().FullName + ": " + ex.Message);
			SupportService.SendError(sender, ex, true);
		}

		public static void OnError(object sender, ErrorEventArgs e)
		{
			if(e != null)
				OnError(sender, e.GetException());
		}

		public static void OnWarning(object sender, Exception ex)
		{
			if(ex != null)
				OnWarning(sender, ex.GetType().FullName + ": " + ex.Message);
		}

		public static void OnWarning(object sender, ErrorEventArgs e)
		{
			if(e != null)
				OnWarning(sender, e.GetException());
		}

		public static void OnWarning(object sender, string message)
		{
			Keep("WARNING", sender, message);
			Debug.WriteLine(message, "WARNING");
		}

		/// <summary>
		/// The stack of the calling thread, leaving out this method and skipFrames more frames.
		/// </summary>
		public static string GetCurrentStack(int skipFrames)
		{
			return new System.Diagnostics.StackTrace(Math.Max(0, skipFrames) + 1, true).ToString();
		}

		/// <summary>
		/// The kept errors and warnings, oldest first, one per line.
		/// </summary>
		public static string GenerateDiagnosticData()
		{
			lock(Log)
			{
				var sb = new StringBuilder();
				foreach(var line in Log)
					sb.AppendLine(line);
				return sb.ToString();
			}
		}

		static void Keep(string kind, object sender, string message)
		{
			var source = sender == null ? "" : (sender as Type ?? sender.GetType()).FullName;
			lock(Log)
			{
				Log.Enqueue(DateTime.Now.ToString("s") + " " + kind + " " + source + ": " + message);
				while(Log.Count > MaxLogLines)
					Log.Dequeue();
			}
		}
	}
}
