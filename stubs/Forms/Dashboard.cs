// Stand-in for the host dashboard contracts (Jalbeno.Core.Forms.Dashboard).
using System;
using Jalbeno.Framework;

namespace Jalbeno.Core.Forms.Dashboard
{
    public class ConfigurationEventArgs : EventArgs
    {
        public ConfigurationEventArgs(object configuration)
        {
            Configuration = configuration;
        }

        public object Configuration { get; }
    }

    public interface IDashboardView
    {
        event EventHandler<ConfigurationEventArgs> EditConfiguration;
        event EventHandler<ConfigurationEventArgs> SaveConfiguration;

        void ReloadData();

        void SaveSettings();
    }

    public interface IDashboardViewProvider
    {
        string Id { get; }
        string Name { get; }
        Type DashBoardViewConfigurationType { get; }
        bool IsViewDisplayable { get; }
        int OrderIndex { get; }
        bool IsVisibleByDefault { get; }

        IDashboardView CreateDashboardView(object dashboardViewConfiguration = null);

        OperationResult ShowSettingsEditor(object dashboardViewConfiguration);

        object GetDefaultConfiguration();

        void UpdateConfiguration(IDashboardView view, object dashboardViewConfiguration);
    }

    public interface IConfigurable<in T>
    {
        void Configure(T configuration);
    }
}
