namespace GardaRia.Web.Services.Client.SignupWebService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class SignupClient : System.ServiceModel.ClientBase<Signup>, Signup, SignupService, IWebService, System.IDisposable {
        
        #region GardaRia
        
        /// <summary>
        /// Gets a value indicating whether to object has been disposed or not.
        /// </summary>
        public bool Disposed
        {
            get => this.disposed;
            private set => this.disposed = value;
        }
        
        void System.IDisposable.Dispose()
        {
            if (!this.Disposed)
            {
                try
                {
                    ServiceMonitor.OnDisposing(this);
                    this.Disposed = true;
                }
                catch
                {
                }
                finally
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
        
        /// <summary>
        /// Destructor.
        /// </summary>
        ~SignupClient()
        {
            (this as System.IDisposable).Dispose();
        }
        
        /// <inheritdoc/>
        int IWebService.IsAvailable(int Version)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var args = new IsAvailableRequest(Version);
            var isAvailable = WebOperationSafeInvoker
            .Instance
            .Invoke(this.IsAvailable,
            args, true);
            int? isAvailableResult = default;
            if (isAvailable != null)
            {
                isAvailableResult = isAvailable.IsAvailableResult;
            }
            return isAvailableResult ?? default;
        }
        
        /// <inheritdoc/>
        byte[] SignupService.LoginMember(byte[] args)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var _args = new LoginMemberRequest(args);
            var loginMember = WebOperationSafeInvoker
            .Instance
            .Invoke(this.LoginMember,
            _args, true);
            byte[] loginMemberResult = default;
            if (loginMember != null)
            {
                loginMemberResult = loginMember.LoginMemberResult;
            }
            return loginMemberResult;
        }
        
        /// <inheritdoc/>
        byte[] SignupService.SignupMember(byte[] args)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var _args = new SignupMemberRequest(args);
            var signupMember = WebOperationSafeInvoker
            .Instance
            .Invoke(this.SignupMember,
            _args, true);
            byte[] signupMemberResult = default;
            if (signupMember != null)
            {
                signupMemberResult = signupMember.SignupMemberResult;
            }
            return signupMemberResult;
        }

        /// <inheritdoc/>
        byte[] SignupService.RecoverMember(byte[] args)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var _args = new RecoverMemberRequest(args);
            var recoverMember = WebOperationSafeInvoker
            .Instance
            .Invoke(this.RecoverMember,
            _args, true);
            byte[] recoverMemberResult = default;
            if (recoverMember != null)
            {
                recoverMemberResult = recoverMember.RecoverMemberResult;
            }
            return recoverMemberResult;
        }

        /// <inheritdoc/>
        byte[] SignupService.UpdateClient(byte[] args)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var _args = new UpdateClientRequest(args);
            var updateClient = WebOperationSafeInvoker
            .Instance
            .Invoke(this.UpdateClient,
            _args, true);
            byte[] updateClientResult = default;
            if (updateClient != null)
            {
                updateClientResult = updateClient.UpdateClientResult;
            }
            return updateClientResult;
        }
        
        /// <inheritdoc/>
        byte[] SignupService.InviteFriends(byte[] args)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var _args = new InviteFriendsRequest(args);
            var inviteFriends = WebOperationSafeInvoker
            .Instance
            .Invoke(this.InviteFriends,
            _args, true);
            byte[] inviteFriendsResult = default;
            if (inviteFriends != null)
            {
                inviteFriendsResult = inviteFriends.InviteFriendsResult;
            }
            return inviteFriendsResult;
        }
        
        /// <inheritdoc/>
        byte[] SignupService.GetRegisteredMembers(byte[] args)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var _args = new GetRegisteredMembersRequest(args);
            var getRegisteredMembers = WebOperationSafeInvoker
            .Instance
            .Invoke(this.GetRegisteredMembers,
            _args, true);
            byte[] getRegisteredMembersResult = default;
            if (getRegisteredMembers != null)
            {
                getRegisteredMembersResult = getRegisteredMembers.GetRegisteredMembersResult;
            }
            return getRegisteredMembersResult;
        }
        
        /// <inheritdoc/>
        byte[] SignupService.GetOtherADLogon(byte[] args)
        {
            if (ServiceMonitor.Disposed && !this.Disposed)
                (this as System.IDisposable).Dispose();
            if (this.Disposed)
                return default;
            var _args = new GetOtherADLogonRequest(args);
            var getOtherADLogon = WebOperationSafeInvoker
            .Instance
            .Invoke(this.GetOtherADLogon,
            _args, true);
            byte[] getOtherADLogonResult = default;
            if (getOtherADLogon != null)
            {
                getOtherADLogonResult = getOtherADLogon.GetOtherADLogonResult;
            }
            return getOtherADLogonResult;
        }
        
        bool IWebService.Close()
        {
            if (!this.Disposed)
            {
                try
                {
                    if (this.State != System.ServiceModel.CommunicationState.Closed
                        && this.State != System.ServiceModel.CommunicationState.Closing)
                        (this as System.ServiceModel.ICommunicationObject).Close(new System.TimeSpan(0, 1, 0));
                    return this.State == System.ServiceModel.CommunicationState.Closed;
                }
                catch (Exception exception)
                {
                    System.Diagnostics.Debug.WriteLine(exception.Message, exception.GetType().FullName);
                }
            }
            return false;
        }
        
        bool IWebService.Open()
        {
            if (!this.Disposed)
            {
                try
                {
                    if (this.State != System.ServiceModel.CommunicationState.Opened
                        && this.State != System.ServiceModel.CommunicationState.Opening)
                        (this as System.ServiceModel.ICommunicationObject).Open(new System.TimeSpan(0, 1, 0));
                    return this.State == System.ServiceModel.CommunicationState.Opened;
                }
                catch (Exception exception)
                {
                    System.Diagnostics.Debug.WriteLine(exception.Message, exception.GetType().FullName);
                }
            }
            return false;
        }
        
        CommunicationState IWebService.State
        {
            get => (CommunicationState)this.State;
        }
        
        #endregion
        
        private bool disposed = false;
        
        public SignupClient() {
        }
        
        public SignupClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SignupClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SignupClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SignupClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public IsAvailableResponse IsAvailable(IsAvailableRequest request) {
            return base.Channel.IsAvailable(request);
        }
        
        public LoginMemberResponse LoginMember(LoginMemberRequest request) {
            return base.Channel.LoginMember(request);
        }
        
        public SignupMemberResponse SignupMember(SignupMemberRequest request) {
            return base.Channel.SignupMember(request);
        }
        
        public RecoverMemberResponse RecoverMember(RecoverMemberRequest request) {
            return base.Channel.RecoverMember(request);
        }
        
        public UpdateClientResponse UpdateClient(UpdateClientRequest request) {
            return base.Channel.UpdateClient(request);
        }
        
        public InviteFriendsResponse InviteFriends(InviteFriendsRequest request) {
            return base.Channel.InviteFriends(request);
        }
        
        public GetRegisteredMembersResponse GetRegisteredMembers(GetRegisteredMembersRequest request) {
            return base.Channel.GetRegisteredMembers(request);
        }
        
        public GetOtherADLogonResponse GetOtherADLogon(GetOtherADLogonRequest request) {
            return base.Channel.GetOtherADLogon(request);
        }
    }
}
