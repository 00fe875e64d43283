/*
 * An exception type whose Handle method writes six log entries at Exception level, one per field:
 * the ToString text, inner exception, message, source, stack trace and target method. Each entry
 * is tagged with its Parameter value as an integer. Null fields pass through Convert.ToString and
 * so are logged as empty strings.
 */
using System;
using System.Collections.Generic;

namespace ARTS_Modbus
{
    public class ExceptionHandler : System.Exception
    {
        public enum Parameter
        {
            String,
            Inner,
            Msg,
            Source,
            Stack,
            Target
        }

        public void Handle()
        {
            Logger.gRef.Log(Logger.LogLevel.Exception, (int)Parameter.String, this.ToString());
            Logger.gRef.Log(Logger.LogLevel.Exception, (int)Parameter.Inner, Convert.ToString(InnerException));
            Logger.gRef.Log(Logger.LogLevel.Exception, (int)Parameter.Msg, Message);
            Logger.gRef.Log(Logger.LogLevel.Exception, (int)Parameter.Source, Convert.ToString(Source));
            Logger.gRef.Log(Logger.LogLevel.Exception, (int)Parameter.Stack, Convert.ToString(StackTrace));
            Logger.gRef.Log(Logger.LogLevel.Exception, (int)Parameter.Target, Convert.ToString(TargetSite));
        }

    }
}
