// Stand-in for the Firebase SDK's app object (a Google service these machines lack): there is
// nothing to fix, so the dependency check answers Available at once, and Messaging starts.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public sealed class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Messaging.FirebaseMessaging.Start();
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
