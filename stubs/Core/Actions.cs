// Stand-in for the host's menu action configuration (Jalbeno.Core.Actions).
namespace Jalbeno.Core.Actions
{
    /// <summary>An entry of the management menu; the registrar fills CommandId and Label.</summary>
    public class ManagementChildActionConfiguration
    {
        public string Id { get; set; }
        public string LabelId { get; set; }
        public int OrderIndex { get; set; }
        public string CommandId { get; set; }
        public string Label { get; set; }
    }
}
