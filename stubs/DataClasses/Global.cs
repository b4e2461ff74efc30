// Stand-in for the host's global data access (Jalbeno.DataClasses.Global): the current user, the
// master data cache and the seasons, all read from the in-memory DataStore.
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Global
{
    public static class ts_evt
    {
        public static ts_Connection aktConnection { get; } = new ts_Connection();
        public static ts_Security Security { get; } = new ts_Security();
        public static ts_DataCache DataCache { get; } = new ts_DataCache();
        public static ts_BasicCache BasicCache { get; } = new ts_BasicCache();
    }

    public class ts_Security
    {
        /// <summary>The logged-in user; the host sets it after the login.</summary>
        public ts_DataUser User { get; set; }
    }

    public class ts_DataCache
    {
        public TC GetMasterDataList<TC, T>() where TC : ts_DataClass_C<T>, new() where T : ts_DataClass
        {
            var list = new TC();
            list.AddRange(DataStore.All<T>());
            return list;
        }

        public T GetDataNew<TC, T>() where TC : ts_DataClass_C<T> where T : ts_DataClass, new()
        {
            return new T();
        }
    }

    public class ts_BasicCache
    {
        public IList<ts_DataSeason> SeasonsOfCurrentUser => DataStore.All<ts_DataSeason>().OrderBy(s => s.Start).ToList();
    }

    public class ts_DataSeason : ts_DataClass
    {
        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime Ende { get; set; }

        public override string ToString() => Name;
    }

    [Flags]
    public enum ts_Module
    {
        None = 0,
        ts_Salary = 1,
        ts_Dispo = 2,
        ts_Contract = 4
    }
}
