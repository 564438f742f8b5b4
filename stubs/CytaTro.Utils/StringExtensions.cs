// Stand-in for outside code that can't be had: CytaTro.Utils, string helpers.
namespace CytaTro.Utils
{
    public static class StringExtensions
    {
        /// <summary>"DOMAIN\user" and "user@domain" give "user"; a name without a domain is returned as it is.</summary>
        public static string GetUsernameFromString(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Empty;
            }

            var backslash = userName.IndexOf('\\');
            if (backslash >= 0)
            {
                return userName.Substring(backslash + 1);
            }

            var at = userName.LastIndexOf('@');
            return at >= 0 ? userName.Substring(0, at) : userName;
        }

        /// <summary>"DOMAIN\user" gives "DOMAIN", "user@domain" gives "domain"; a name without a domain gives "".</summary>
        public static string GetDomainFromString(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Empty;
            }

            var backslash = userName.IndexOf('\\');
            if (backslash >= 0)
            {
                return userName.Substring(0, backslash);
            }

            var at = userName.LastIndexOf('@');
            return at >= 0 ? userName.Substring(at + 1) : string.Empty;
        }
    }

    public static class BoolExtensions
    {
        public static string ToHumanReadableString(this bool value)
        {
            return value ? "Yes" : "No";
        }
    }

    public static class StringPortExtensions
    {
        /// <summary>"host:8443" and "[::1]:8443" give 8443; a host without a port gives defaultPort.</summary>
        public static int GetPort(this string hostName, int defaultPort)
        {
            var host = hostName ?? string.Empty;
            var colon = host.StartsWith("[") ? host.IndexOf("]:", StringComparison.Ordinal) + 1 : host.IndexOf(':');
            if (colon <= 0 || host.IndexOf(':', colon + 1) >= 0)
            {
                return defaultPort;
            }

            return int.TryParse(host.Substring(colon + 1), out var port) ? port : defaultPort;
        }
    }
}
