using System;
using System.Collections.Generic;
using GardaRia.Web.Services.Client;

namespace GardaRia.Web.Services
{
    public interface IService
    {
        bool IsAvailable { get; }
        bool IsServiceAvailable();
        void Abort();
    }

    internal delegate TResponse GetResponseDelegate<TResponse, TRequest>(TRequest request);

    /// <summary>
    /// Named arguments of one web-service call.
    /// </summary>
    internal sealed class Request
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string Name]
        {
            get { object value; return items.TryGetValue(Name, out value) ? value : null; }
            set { items[Name] = value; }
        }
    }

    /// <summary>
    /// The value a web-service call answered.
    /// </summary>
    internal sealed class Response<T>
    {
        public readonly T Value;

        public Response(T Value) { this.Value = Value; }

        public static implicit operator Response<T>(T Value) { return new Response<T>(Value); }

        public static implicit operator T(Response<T> Response) { return Response == null ? default(T) : Response.Value; }
    }

    public class UndefinedServiceException : NullReferenceException
    {
        public UndefinedServiceException(string message) : base("UNDEFINED SERVICE " + message) { }
    }

    public class NoResponseException : Exception
    {
        public NoResponseException(string message) : base("NO RESPONSE " + message) { }
    }

    public class UnexpectedFailureException : Exception
    {
        public UnexpectedFailureException(string message) : base("UNEXPECTED FAILURE " + message) { }
    }

    /// <summary>
    /// Common life cycle of a web-service client: lazy creation, availability check against the
    /// version (the server must echo it), suspension switch, error reporting and disposal.
    /// </summary>
    internal abstract class BaseService<T> : IService, IDisposable where T : class
    {
        protected T service;
        private bool disposed;
        private bool available;

        public event ErrorEventHandler Error;

        public bool Disposed { get { return disposed; } }

        protected T Service
        {
            get
            {
                if (disposed) throw new ObjectDisposedException(GetType().FullName);
                if (service == null) service = CreateService();
                return service;
            }
        }

        protected abstract T CreateService();

        protected abstract int InvokeIsAvailableMethod(T Service, int Echo);

        protected virtual int Version { get { return Talnenor.Server.API.General.Version; } }

        protected virtual bool Suspend { get { return false; } }

        public virtual void Abort() { }

        /// <summary>
        /// Last known state: true once the server has echoed the version and no error came since.
        /// </summary>
        public bool IsAvailable { get { return available && !disposed && !Suspend; } }

        public bool IsServiceAvailable()
        {
            T S;
            return AssertIsServiceAvailable(out S);
        }

        protected bool AssertIsServiceAvailable(out T Service)
        {
            Service = null;
            if (disposed || Suspend) return false;
            try
            {
                T S = this.Service;
                if (S == null) return false;
                if (!available)
                {
                    int version = Version;
                    available = version > 0 && InvokeIsAvailableMethod(S, version) == version;
                }
                if (available) Service = S;
            }
            catch (Exception ex)
            {
                OnError(ex);
            }
            return Service != null;
        }

        protected virtual bool GetResponse<TResponse, TRequest>(TRequest e, GetResponseDelegate<TResponse, TRequest> getResponse, out TResponse response)
        {
            response = default(TResponse);
            if (getResponse == null) throw new ArgumentNullException("getResponse");
            if (disposed) throw new ObjectDisposedException(GetType().FullName);
            if (!IsServiceAvailable()) return false;
            response = getResponse(e);
            return response != null;
        }

        /// <summary>
        /// Reports the error; a communication failure drops the channel so the next call builds a
        /// new one and checks availability again.
        /// </summary>
        protected void OnError(Exception ex)
        {
            if (ex == null) return;
            if (ex is System.ServiceModel.CommunicationException || ex is TimeoutException || ex is System.Net.WebException)
            {
                available = false;
                Abort();
                service = null;
            }
            ErrorEventHandler handler = Error;
            if (handler != null) handler(this, new System.IO.ErrorEventArgs(ex));
            else Diagnostic.Errors.OnError(this, ex);
        }

        /// <summary>
        /// Closes the channel, aborting it when the close takes longer than Timeout; the next call
        /// opens a new one.
        /// </summary>
        public void Close(TimeSpan Timeout)
        {
            IWebService channel = service as IWebService;
            service = null;
            available = false;
            if (channel == null) return;
            try
            {
                if (!System.Threading.Tasks.Task.Run(() => channel.Close()).Wait(Timeout)) channel.Abort();
            }
            catch
            {
                channel.Abort();
            }
        }

        public void Close()
        {
            Close(System.Threading.Timeout.InfiniteTimeSpan);
        }

        protected virtual void Dispose()
        {
            disposed = true;
            available = false;
            service = null;
        }

        void IDisposable.Dispose()
        {
            if (disposed) return;
            Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
