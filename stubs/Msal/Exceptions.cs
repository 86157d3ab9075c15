// Stand-in for the Microsoft.Identity.Client 1.1 exceptions: a service error (ErrorCode), the one
// asking for interaction, and a client error.
using System;

namespace Microsoft.Identity.Client
{
    public class MsalServiceException : Exception
    {
        public MsalServiceException(string errorCode, string message) : base(message) { ErrorCode = errorCode; }
        public string ErrorCode { get; }
    }

    public class MsalUiRequiredException : MsalServiceException
    {
        public MsalUiRequiredException(string errorCode, string message) : base(errorCode, message) { }
    }

    public class MsalClientException : Exception
    {
        public MsalClientException(string errorCode, string message) : base(message) { ErrorCode = errorCode; }
        public string ErrorCode { get; }
    }
}
