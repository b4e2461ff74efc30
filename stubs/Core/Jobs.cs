// Stand-in for the host's background job contract (Jalbeno.Core.Jobs).
namespace Jalbeno.Core.Jobs
{
    public interface IJob
    {
        string Name { get; }
        void Execute();
    }
}
