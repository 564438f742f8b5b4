// Stand-in for outside code that can't be had: RoyalApps.Extensions.Logging, a fluent log scope
// over Microsoft.Extensions.Logging. The scope's name, details and objects reach the ILogger as
// the state of BeginScope around each message.
using Microsoft.Extensions.Logging;

namespace RoyalApps.Extensions.Logging
{
    public interface ILogScopeBuilder
    {
        ILogScopeBuilder WithObject(string name, params KeyValuePair<string, object>[] details);
        ILogScopeBuilder WithDetails(string details);
        void LogTrace(string message);
    }

    public static class LoggerScopeExtensions
    {
        public static ILogScopeBuilder Scope(this ILogger logger, string scopeName)
        {
            return new LogScopeBuilder(logger, scopeName);
        }

        private class LogScopeBuilder : ILogScopeBuilder
        {
            private readonly ILogger _logger;
            private readonly Dictionary<string, object> _state = new Dictionary<string, object>();

            public LogScopeBuilder(ILogger logger, string scopeName)
            {
                _logger = logger;
                _state["Scope"] = scopeName;
            }

            public ILogScopeBuilder WithObject(string name, params KeyValuePair<string, object>[] details)
            {
                foreach (var detail in details)
                {
                    _state[name + "." + detail.Key] = detail.Value;
                }
                return this;
            }

            public ILogScopeBuilder WithDetails(string details)
            {
                _state["Details"] = details;
                return this;
            }

            public void LogTrace(string message)
            {
                using (_logger.BeginScope(_state))
                {
                    _logger.LogTrace(message);
                }
            }
        }
    }
}
