/*
 * Signals that the user canceled an interactive sign-in or password reset.
 */
using System;

namespace RaldaDor.AADB2C.Errors
{
    public class AuthenticationCanceledException : Exception
    {
        public AuthenticationCanceledException(){}
    }
}
