// Stand-in for host framework namespaces the module imports without using any of their types.
namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Keeps the namespace the module imports.</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Jalbeno.Framework.GridManager
{
    /// <summary>Keeps the namespace the module imports.</summary>
    internal static class NamespaceAnchor
    {
    }
}
