// Stand-in for the host's configuration contracts (Jalbeno.Core.Configuration): options pages and views.
using Jalbeno.Core.Policies;

namespace Jalbeno.Core.Configuration
{
    public interface IOptionsPage
    {
        int OrderIndex { get; }
        string PageCaption { get; }
        object OptionsControl { get; }
        bool IsUserSetting { get; }
        string Category { get; }
        string HelpTopic { get; }
        void SaveSettings();
        void LoadSettings();
    }

    /// <summary>A view given by assembly-qualified type names.</summary>
    public class ViewConfiguration : IViewConfiguration
    {
        public string Id { get; set; }
        public string ImplementingType { get; set; }
        public string ViewSecurityPolicyType { get; set; }
    }
}
