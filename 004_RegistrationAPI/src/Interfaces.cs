/*
 * Declares read-only contracts: a client with identifiers, machine details, three Int64 identity
 * values and a version; a user with an ID and an email; and registration info that adds an
 * IsRegistered flag to the user.
 */
using System;


namespace Registration.API
{
    
    public interface IClient
    {
        String UID {get;}
        
        String MachineID {get;}
        
        String MachineName {get;}
        
        Int64 LowerIdentity {get;}
        
        Int64 UpperIdentity {get;}
        
        Int64 LastKnownIdentity {get;}
        
        Int32 Version {get;}
    }
    

    public interface IUser
    {
        Int64 ID {get;}
        
        String Email {get;}
    }

    
    public interface IRegistrationInfo: IUser
    {
        Boolean IsRegistered {get;}
    }

}
