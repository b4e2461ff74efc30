// Stand-in for the host's web login service (Jalbeno.Core.Users).
namespace Jalbeno.Core.Users
{
    public interface IUserPasswordService
    {
        bool IsConfiguredAndHasPermission { get; }
    }

    /// <summary>Not configured unless a host sets IsConfiguredAndHasPermission.</summary>
    public class UserPasswordService : IUserPasswordService
    {
        public bool IsConfiguredAndHasPermission { get; set; }
    }
}
