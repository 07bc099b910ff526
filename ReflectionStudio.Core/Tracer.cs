/*
 * Writes an error to the System.Diagnostics trace listeners, the exception's message first and the
 * caller's text after it.
 */
using System;
using System.Diagnostics;

namespace ReflectionStudio.Core.Events
{
    public static class Tracer
    {
        public static void Error(string strMessage, Exception ex)
        {
            Trace.TraceError("{0}: {1}", ex.Message, strMessage);
        }
    }
}
