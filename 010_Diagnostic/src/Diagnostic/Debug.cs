using System;
using System.Collections.Generic;
using System.Text;

namespace Diagnostic
{
	/// <summary>
	/// Debug output that also keeps the last lines for the diagnostic data, and asserts that
	/// report through Errors.
	/// </summary>
	public static class Debug
	{
		const int MaxLines = 200;
		static readonly Queue<string> Lines = new Queue<string>();

		public static void WriteLine(object value)
		{
			WriteLine(Convert.ToString(value), null);
		}

		public static void WriteLine(string message)
		{
			WriteLine(message, null);
		}

		public static void WriteLine(string message, string category)
		{
			System.Diagnostics.Debug.WriteLine(message, category);
			lock(Lines)
			{
				Lines.Enqueue(string.IsNullOrEmpty(category) ? message : category + ": " + message);
				while(Lines.Count > MaxLines)
					Lines.Dequeue();
			}
		}

		public static void WriteLineIf(bool condition, string message)
		{
			if(condition)
				WriteLine(message, null);
		}

		public static void Assert(object sender, bool condition, string message, params object[] parameters)
		{
			Assert(sender, condition, message, parameters, AssertTreat.Warning);
		}

		/// <summary>
		/// Does nothing while condition holds. Otherwise the message is written and, by treat,
		/// reported as a warning or an error; BreakAfterAssert reports an error and then throws
		/// AssertBreakException.
		/// </summary>
		public static void Assert(object sender, bool condition, string message, object[] parameters, AssertTreat treat)
		{
			if(condition)
				return;
			var ex = new System.Diagnostics.AssertBreakException(message, parameters);
			WriteLine(ex.Message + (ex.Parameters.Length > 0 ? " {" + string.Join(", ", Array.ConvertAll(ex.Parameters, Convert.ToString)) + "}" : ""), "ASSERT");
			if(treat == AssertTreat.Warning)
				Errors.OnWarning(sender, ex);
			else if(treat == AssertTreat.Error || treat == AssertTreat.BreakAfterAssert)
				Errors.OnError(sender, ex);
			if(treat == AssertTreat.BreakAfterAssert)
				throw ex;
		}

		/// <summary>
		/// The kept debug lines, oldest first.
		/// </summary>
		public static string GenerateDiagnosticData()
		{
			lock(Lines)
			{
				var sb = new StringBuilder();
				foreach(var line in Lines)
					sb.AppendLine(line);
				return sb.ToString();
			}
		}
	}
}
