// Stand-in for the host's licence manager (Jalbeno.Core.License): assigns no module to anybody.
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.License
{
    public interface ILicenseManager
    {
        ts_Module GetAssignedModules(ts_DataUser user);
    }

    public class LicenseManager : ILicenseManager
    {
        public ts_Module GetAssignedModules(ts_DataUser user)
        {
            return ts_Module.None;
        }
    }
}
