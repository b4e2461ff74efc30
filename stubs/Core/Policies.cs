// Stand-in for the host's view security contracts (Jalbeno.Core.Policies).
namespace Jalbeno.Core.Policies
{
    public interface IViewConfiguration
    {
        string Id { get; }
        string ImplementingType { get; }
        string ViewSecurityPolicyType { get; }
    }

    public interface IViewSecurityPolicy
    {
        bool HasAccess(IViewConfiguration viewConfiguration);
    }
}
