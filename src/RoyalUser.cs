/*
 * Holds a user's login and password hash as two settable strings.
 */
namespace TaltaBex
{
    public class RoyalUser
    {
        public string Login { get; set; }
        public string PasswordHash { get; set; }
    }
}
