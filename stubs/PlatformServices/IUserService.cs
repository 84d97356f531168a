// Stand-in for the platform layer's users: IUser, IUserService and the PC user service: no accounts, no
// multiple users, no controller-to-user binding.
namespace SoldeNix.PlatformServices
{
    public interface IUser { }

    public enum SignInResult
    {
        SUCCESS,
        FAILURE
    }

    public interface IUserService
    {
        bool RequiresControllerUserBinding { get; }
        bool SupportsMultipleUsers();
    }

    public class PCUserService : IUserService
    {
        public bool RequiresControllerUserBinding { get { return false; } }
        public bool SupportsMultipleUsers() { return false; }
    }
}
