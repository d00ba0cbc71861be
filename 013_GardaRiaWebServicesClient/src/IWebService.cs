using System;
using System.ServiceModel;

namespace GardaRia.Web.Services.Client {
    #region Proxy type web service communication support

    /// <summary>
    /// Defines services communication state.
    /// </summary>
    public enum CommunicationState {
        /// <summary>
        /// A communication object has been created but not yet opened.
        /// </summary>
        Created,
        
        /// <summary>
        /// A communication object is transitioning from the created state into the opened 
        /// state. 
        /// With regard to instances of the Channel and ChannelFactory objects, the 
        /// Opening state is an interruptible state while it is establishing a connection to 
        /// the remote endpoint.This means that the opening operation can be canceled. The 
        /// Closing state is an interruptible state as well; however, it is atomic relative 
        /// to the Opening state. This means that when a Channel or a ChannelFactory is 
        /// opening, it cannot transition into the Faulted state when its 
        /// Abort method is explicitly called.
        /// </summary>
        Opening,
        
        /// <summary>
        /// A communication object was explicitly opened and is usable. Its communication 
        /// session can receive and/or send messages.
        /// </summary>
        Opened,
        
        /// <summary>
        /// A communication object is transitioning from its usable state into the closed 
        /// state.
        /// </summary>
        Closing,
        
        /// <summary>
        /// A communication object gracefully transitioned into the closed state.
        /// </summary>
        Closed,
        
        /// <summary>
        /// A communication object is transitioning into the faulted state - after a fatal 
        /// error or an explicit call to the Abort method.
        /// </summary>
        Faulted,
    }

    /// <summary>
    /// Defines web services interface.
    /// </summary>
    internal interface IWebService: IDisposable {
        /// <summary>
        /// Gets the current state of the channel.
        /// </summary>
        GardaRia.Web.Services.Client.CommunicationState State {
            // ConversationsClient fills this by casting the WCF channel state straight to this
            // enum. The members must therefore keep the same order and values as
            // System.ServiceModel.CommunicationState: Created 0, Opening 1, Opened 2, Closing 3,
            // Closed 4, Faulted 5. Reordering or inserting a member would silently report the
            // wrong state, for example Opened read as Closing.
            get;
        }

        /// <summary>
        /// Tests whether service is available for use.
        /// </summary>
        /// <param name="Version">The application version associated with specified service.</param>
        /// <returns>Returns version for available service, or zero (0) - otherwise.</returns>
        /// <exception cref="GardaRia.Web.Services.Client.ServiceUnavailableException">Service is unavailable.</exception>
        /// <exception cref="GardaRia.Web.Services.Client.ServiceExpiredException">Service is time-limited that is expired now.</exception>
        /// <exception cref="GardaRia.Web.Services.Client.ServiceOutdatedException">The version of application specified less than minimum supported version for specified service.</exception>
        int IsAvailable(int Version);

        /// <summary>
        /// Opens a communication channel.
        /// </summary>
        /// <returns>True if channel successfully opened - otherwise false.</returns>
        /// <remarks>
        /// The <see cref="IWebService.Open()"/> method corresponds to the transition from 
        /// the <see cref="CommunicationState.Created"/> state to the <see cref="CommunicationState.Opened"/> state. This 
        /// method initiates transport-level communications, optionally negotiates the 
        /// connection, and establishes a communication session.When the service description is 
        /// read and a channel is opened, the <see cref="IWebService.State"/> property is 
        /// <see cref="CommunicationState.Opened"/>.
        /// </remarks>
        bool Open();

        /// <summary>
        /// Closes an open communication channel.
        /// </summary>
        /// <returns>False if channel not closed - otherwise true.</returns>
        /// <remarks>
        /// The <see cref="IWebService.Close()"/> method represents a graceful shutdown of the 
        /// communication channel, during which a close message is sent to a recipient and an 
        /// output session is closed. The default close time out is one minute.
        /// </remarks>
        bool Close();

        /// <summary>
        /// Terminates all communication immediately.
        /// </summary>
        /// <remarks>
        /// When <see cref="IWebService.Abort()"/> is called from the opening, opened, 
        /// closing, or faulted states, communication with the service ceases immediately and 
        /// the member channel transitions to the closed state.When this method is called in 
        /// the closed state, no action is taken. Note that abort operations can also occur 
        /// due to session Init, Abort, and Close actions.
        /// </remarks>
        void Abort();
    }
    #endregion
}
