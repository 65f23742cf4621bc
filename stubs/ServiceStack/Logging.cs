// Stand-in for ServiceStack.Logging (ServiceStack.Interfaces) and ServiceStack.Logging.Serilog,
// which no registry here serves: LogManager hands out loggers of its LogFactory, and
// SerilogFactory writes them to Serilog.
using System;

namespace ServiceStack.Logging
{
    public interface ILog
    {
        void Debug(object message);
        void Error(object message);
    }

    public interface ILogFactory
    {
        ILog GetLogger(Type type);
    }

    public static class LogManager
    {
        public static ILogFactory LogFactory { get; set; }

        public static ILog GetLogger(Type type)
        {
            return new LazyLog(type);
        }

        /// <summary>
        /// Asks LogFactory on every line, so a logger made before the factory is set still writes
        /// through it; without a factory the line is dropped.
        /// </summary>
        private class LazyLog : ILog
        {
            private readonly Type type;

            public LazyLog(Type type)
            {
                this.type = type;
            }

            public void Debug(object message) => LogFactory?.GetLogger(type).Debug(message);

            public void Error(object message) => LogFactory?.GetLogger(type).Error(message);
        }
    }
}

namespace ServiceStack.Logging.Serilog
{
    public class SerilogFactory : ILogFactory
    {
        public ILog GetLogger(Type type)
        {
            return new SerilogLogger(global::Serilog.Log.ForContext(type));
        }

        private class SerilogLogger : ILog
        {
            private readonly global::Serilog.ILogger logger;

            public SerilogLogger(global::Serilog.ILogger logger)
            {
                this.logger = logger;
            }

            public void Debug(object message) => logger.Debug("{Message:l}", message);

            public void Error(object message) => logger.Error("{Message:l}", message);
        }
    }
}
