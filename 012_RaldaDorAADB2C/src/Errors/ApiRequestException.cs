/*
 * Wraps failures from the HTTP request helpers, keeping the original message and inner exception.
 */
using System;

namespace RaldaDor.AADB2C.Errors
{
    public class ApiRequestException : Exception
    {
        public ApiRequestException(Exception exception) : base(exception.Message, exception){}
    }
}
