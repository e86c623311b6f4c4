using System;
using System.Diagnostics;
using System.Text;

namespace ObbeNex
{
    public class CObject
    {
        public static void ASSERT(bool bAssert)
        {
#if DEBUG
            ASSERT(bAssert, "Assertion failed");
#endif
        }

        public static void ASSERT(bool bAssert, string message)
        {
#if DEBUG
            if (!bAssert)
            {
                //Wird im Release nicht kompiliert
                StackTrace TraceInfo = new StackTrace(1);
                
                CGlobs.AddDebugInfo("Assertion failed: " + message + "  --- " + TraceInfo.GetFrame(0).GetMethod().DeclaringType.FullName + " line " + TraceInfo.GetFrame(0).GetFileLineNumber());
            }
#endif
        }

        private static String GetTextLine(string Meldung)
        {
            return (String.Format("{0} {1}", DateTime.Now.ToString("HH:mm:ss"), Meldung));
        }

        public static void TraceDebug(string Meldung)
        {
#if DEBUG
            CGlobs.AddDebugInfo(Meldung);
#endif
        }

        public static void TraceDebug(string format, params object[] args)
        {
            TraceDebug(String.Format(format, args));
        }

        public static void TraceRelease(string Meldung)
        {
            TraceDebug(Meldung);
            CTraceFile.Current.WriteLine(GetTextLine(Meldung));
        }
        public static void TraceRelease(string format, params object[] args)
        {
            TraceRelease(String.Format(format, args));
        }

        public static string FlattenException(Exception exception)
        {
            StringBuilder stringBuilder = new StringBuilder();
            
            while (exception != null)
            {
                stringBuilder.AppendLine(exception.Message);
                stringBuilder.AppendLine(exception.StackTrace);

                exception = exception.InnerException;
            }

            return stringBuilder.ToString();
        }
    }
}
