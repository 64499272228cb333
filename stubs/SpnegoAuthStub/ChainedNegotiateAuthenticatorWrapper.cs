/*
 * Stand-in for spnegoauth.ChainedNegotiateAuthenticatorWrapper, the native negotiate (SPNEGO)
 * authenticator that the negotiate authenticator module (013) publishes over .NET Remoting. The
 * real one is a Windows sign-in component and is not rebuilt here: this is a plain remotable
 * object with no members, so the module can register it and a client can activate it.
 */
using System;

namespace spnegoauth
{
    public class ChainedNegotiateAuthenticatorWrapper : MarshalByRefObject
    {
    }
}
