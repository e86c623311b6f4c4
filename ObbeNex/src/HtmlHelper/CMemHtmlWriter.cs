/*
 * Two CHtmlWriterBase sinks: one appends every string to an in-memory StringBuilder, the other
 * writes each string to a stream as UTF-8.
 */
using System.Text;

namespace ObbeNex.HtmlHelper
{
    public class CHtmlWriterMem : CHtmlWriterBase
    {
        public StringBuilder m_Mem = new StringBuilder();

        public CHtmlWriterMem()
        {
        }
        public override void WriteString(string Str)
        {
            m_Mem.Append(Str);
        }
    }

    public class CHtmlWriterStdioFile : CHtmlWriterBase
    {
        System.IO.Stream m_Stream;
        public CHtmlWriterStdioFile( System.IO.Stream _Stream)
        {
            m_Stream = _Stream;
        }
        public override void WriteString(string Str)
        {
            // A new StreamWriter is created per call with leaveOpen set, so disposing it flushes
            // the text but leaves the caller's stream open for the next call.
            using ( System.IO.StreamWriter Writer = new System.IO.StreamWriter(m_Stream, Encoding.UTF8, 1024, true ) )
            { 
                Writer.Write(Str);
            };
        }
    }
}
