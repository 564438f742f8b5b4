/*
 * Adds a scope-builder extension that attaches a RoyalBase object's log details under the key
 * "RoyalObject", and returns the builder unchanged when the object is null.
 */
using RoyalApps.Extensions.Logging;
using System.Linq;

namespace TaltaBex
{
    public static class LogScopeBuilderExtensions
    {
        public static ILogScopeBuilder WithRoyalObject(this ILogScopeBuilder scopeBuilder, RoyalBase royalBase)
        {
            if (royalBase != null)
            {
                return scopeBuilder.WithObject("RoyalObject", royalBase.GetLogDetails().ToArray());
            }
            return scopeBuilder;
        }
    }
}
