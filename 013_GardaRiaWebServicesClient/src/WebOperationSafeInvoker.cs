using System;
using System.ServiceModel;
using System.Threading;

namespace GardaRia.Web.Services.Client {
    /// <summary>
    /// Calls one web operation. A communication fault or time-out aborts the faulted channel and
    /// is reported through ServiceMonitor; then the call gives null, or the fault is thrown again
    /// when rethrow is set (IsAvailable and Signup, whose callers retry or report it).
    /// </summary>
    internal sealed class WebOperationSafeInvoker {
        public static readonly WebOperationSafeInvoker Instance = new WebOperationSafeInvoker();

        public delegate TResp MethodInvoker<TReq, TResp>(TReq request);

        private WebOperationSafeInvoker() {
        }

        public TResp Invoke<TReq, TResp>(MethodInvoker<TReq, TResp> method, TReq request, bool rethrow = false) {
            if (method == null)
                throw new ArgumentNullException("method");
            // Mono's HttpWebRequest resumes its awaits on the calling thread's synchronization context while the
            // channel blocks that thread for the reply: called from a UI thread, the call would wait out its time-out.
            // The call runs without the context, so the request completes on pool threads.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try {
                return method(request);
            } catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException) {
                var channel = method.Target as ICommunicationObject;
                if (channel != null && channel.State == System.ServiceModel.CommunicationState.Faulted)
                    channel.Abort();
                ServiceMonitor.OnError(channel ?? (object)this, ex, method.Method.Name);
                if (rethrow)
                    throw;
                return default(TResp);
            } finally {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
