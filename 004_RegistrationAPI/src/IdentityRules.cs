/*
 * Holds one shared constant, MinimumIdentity, as a long value.
 */
namespace Registration.API
{
    
    public static class IdentityRules
    {
        public const long MinimumIdentity = 1000000L;
    }

}
