using System;
using System.ComponentModel;

namespace Diagnostic
{
	/// <summary>
	/// The issue about to be sent; setting Cancel stops the send.
	/// </summary>
	public class SendIssueEventArgs : CancelEventArgs
	{
		public SendIssueEventArgs(string Assembly, string Client, DateTime CreateDate, string Data, string Description, char Kind, string Machine, string Message, string Owner, int ProductVersion, string Type, string User, string Process)
		{
			this.Assembly = Assembly;
			this.Client = Client;
			this.CreateDate = CreateDate;
			this.Data = Data;
			this.Description = Description;
			this.Kind = Kind;
			this.Machine = Machine;
			this.Message = Message;
			this.Owner = Owner;
			this.ProductVersion = ProductVersion;
			this.Type = Type;
			this.User = User;
			this.Process = Process;
		}
		public string Assembly { get; private set; }
		public string Client { get; private set; }
		public DateTime CreateDate { get; private set; }
		public string Data { get; private set; }
		public string Description { get; private set; }
		public char Kind { get; private set; }
		public string Machine { get; private set; }
		public string Message { get; private set; }
		public string Owner { get; private set; }
		public int ProductVersion { get; private set; }
		public string Type { get; private set; }
		public string User { get; private set; }
		public string Process { get; private set; }
	}
}
