/*
 * Wraps MSAL and other sign-in failures, keeping the original message and inner exception.
 */
using System;

namespace RaldaDor.AADB2C.Errors
{
    public class AuthenticationException : Exception
    {
        public AuthenticationException(Exception exception) : base(exception.Message, exception){}
    }
}
