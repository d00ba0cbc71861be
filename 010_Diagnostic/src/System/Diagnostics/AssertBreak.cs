/*
 * Defines an exception and an event-args type that both carry a message and an array of extra
 * parameters. Each replaces a null message with an empty string and a null array with an empty
 * array.
 */
using System;
namespace System.Diagnostics
{
    public class AssertBreakException : Exception
    {
        public AssertBreakException(string message, params object[] parameters)
            :this(message)
        {
            // A null params array keeps the empty array set by the chained constructor.
            if (parameters != null)
                Parameters = parameters;
        }
        public AssertBreakException(string message):base((message??""))
        {
            Parameters = new object[]{};
        }
        public object[] Parameters { get; protected set; }
        ~AssertBreakException() {}
    }
    public class AssertBreakEventArgs : EventArgs
    {
        /// <summary>
        /// One shared instance with an empty message and no parameters. The private constructor
        /// stops any other empty instance being built from outside.
        /// </summary>
        public static readonly AssertBreakEventArgs Empty = new AssertBreakEventArgs();
        private AssertBreakEventArgs()
        {
            Message = "";
            Parameters = new object[]{};
        }
        public AssertBreakEventArgs(string message, params object[] parameters)
            :this()
        {
            if (message != null)
                Message = message;
            if (parameters != null)
                Parameters = parameters;
        }
        public string Message { get; protected set; }
        public object[] Parameters { get; protected set; }
        ~AssertBreakEventArgs() {}
    }
}
