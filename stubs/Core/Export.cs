// Stand-in for the host's export framework contracts (Jalbeno.Core.Export).
using System;
using System.Collections.Generic;

namespace Jalbeno.Core.Export
{
    public interface IExportProvider
    {
        string Id { get; }
        string Name { get; }
    }

    public class ExportInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool HasSettingsPages { get; set; }
        public string[] SettingsPagesTypeNames { get; set; }
    }

    public interface IExportDefinition
    {
        Type ManagerType { get; }
    }

    public interface IExportManager
    {
        void Export(IExportDefinition definition, bool test);
    }

    public interface IExportManager<TProvider> : IExportManager where TProvider : IExportProvider
    {
        IList<TProvider> GetProviders();
        TProvider GetProvider(string id);
        ExportInfo GetExportInfo(string id);
    }
}
