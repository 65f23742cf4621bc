// Stand-in for Serilog.Sinks.Udp, which no registry here serves: WriteTo.Udp sends each event,
// written by the given formatter, as one datagram to the remote address and port, and
// Log4jTextFormatter writes an event as a log4j XML event.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;

namespace Serilog
{
    public static class UdpLoggerConfigurationExtensions
    {
        public static LoggerConfiguration Udp(this LoggerSinkConfiguration sinkConfiguration, string remoteAddress, int remotePort,
            AddressFamily family, LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose, ITextFormatter formatter = null)
        {
            // IPAddress.Parse makes a host name throw FormatException here, while
            // Serilog.Sinks.Udp also accepts a host name as the remote address.
            var sink = new Sinks.Udp.UdpSink(IPAddress.Parse(remoteAddress), remotePort, family,
                formatter ?? new Sinks.Udp.TextFormatters.Log4jTextFormatter());
            return sinkConfiguration.Sink(sink, restrictedToMinimumLevel);
        }
    }
}

namespace Serilog.Sinks.Udp
{
    public class UdpSink : ILogEventSink, IDisposable
    {
        private readonly UdpClient client;
        private readonly IPEndPoint remoteEndPoint;
        private readonly ITextFormatter formatter;

        public UdpSink(IPAddress remoteAddress, int remotePort, AddressFamily family, ITextFormatter formatter)
        {
            client = new UdpClient(family);
            remoteEndPoint = new IPEndPoint(remoteAddress, remotePort);
            this.formatter = formatter;
        }

        public void Emit(LogEvent logEvent)
        {
            using (var writer = new StringWriter())
            {
                formatter.Format(logEvent, writer);
                var datagram = Encoding.UTF8.GetBytes(writer.ToString());
                client.Send(datagram, datagram.Length, remoteEndPoint);
            }
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}

namespace Serilog.Sinks.Udp.TextFormatters
{
    public class Log4jTextFormatter : ITextFormatter
    {
        private static readonly DateTimeOffset Epoch = new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero);

        public void Format(LogEvent logEvent, TextWriter output)
        {
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };
            using (var xml = XmlWriter.Create(output, settings))
            {
                xml.WriteStartElement("log4j", "event", "http://jakarta.apache.org/log4j/");
                xml.WriteAttributeString("logger", Property(logEvent, "SourceContext") ?? "Serilog");
                xml.WriteAttributeString("level", Level(logEvent.Level));
                xml.WriteAttributeString("timestamp", ((long)(logEvent.Timestamp - Epoch).TotalMilliseconds).ToString());
                xml.WriteAttributeString("thread", Property(logEvent, "ThreadId") ?? "");
                xml.WriteElementString("log4j", "message", null, logEvent.RenderMessage());
                if (logEvent.Exception != null)
                    xml.WriteElementString("log4j", "throwable", null, logEvent.Exception.ToString());
                xml.WriteEndElement();
            }
        }

        private static string Property(LogEvent logEvent, string name)
        {
            return logEvent.Properties.TryGetValue(name, out var value)
                ? (value as ScalarValue)?.Value?.ToString() ?? value.ToString()
                : null;
        }

        private static string Level(LogEventLevel level)
        {
            switch (level)
            {
                case LogEventLevel.Verbose: return "TRACE";
                case LogEventLevel.Debug: return "DEBUG";
                case LogEventLevel.Information: return "INFO";
                case LogEventLevel.Warning: return "WARN";
                case LogEventLevel.Error: return "ERROR";
                default: return "FATAL";
            }
        }
    }
}
