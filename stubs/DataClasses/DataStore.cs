// Stand-in for the host's data layer (Jalbeno.DataClasses): every data class saves, loads and deletes
// through one in-memory store that a host or a test fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Jalbeno.DataClasses
{
    public static class DataStore
    {
        private static readonly Dictionary<Type, List<ts_DataClass>> s_tables = new Dictionary<Type, List<ts_DataClass>>();
        private static int s_nextId;

        public static T Add<T>(T data) where T : ts_DataClass
        {
            data.Save();
            return data;
        }

        public static List<T> All<T>() where T : ts_DataClass
        {
            return s_tables.TryGetValue(typeof(T), out var list) ? list.Cast<T>().ToList() : new List<T>();
        }

        public static bool Contains(ts_DataClass data)
        {
            return s_tables.TryGetValue(data.GetType(), out var list) && list.Contains(data);
        }

        public static void Clear()
        {
            s_tables.Clear();
        }

        internal static void Store(ts_DataClass data)
        {
            if (!s_tables.TryGetValue(data.GetType(), out var list))
            {
                s_tables[data.GetType()] = list = new List<ts_DataClass>();
            }
            if (data.Id == 0)
            {
                data.Id = ++s_nextId;
            }
            if (!list.Contains(data))
            {
                list.Add(data);
            }
        }

        internal static void Remove(ts_DataClass data)
        {
            if (s_tables.TryGetValue(data.GetType(), out var list))
            {
                list.Remove(data);
            }
        }
    }

    /// <summary>
    /// Base of every data class. Save stores the record and its child lists (children flagged with
    /// DeleteFlag are deleted), RejectChanges restores the values of the last save.
    /// </summary>
    public abstract class ts_DataClass : INotifyPropertyChanged
    {
        private Dictionary<PropertyInfo, object> m_saved;

        [Browsable(false)]
        public int Id { get; set; }

        [Browsable(false)]
        public bool IsNew => !DataStore.Contains(this);

        [Browsable(false)]
        public bool DeleteFlag { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Save()
        {
            if (!Save(out var message))
            {
                throw new InvalidOperationException(message);
            }
        }

        public virtual bool Save(out string message)
        {
            message = null;
            foreach (var child in ChildLists())
            {
                foreach (var item in child.OfType<ts_DataClass>().ToList())
                {
                    if (item.DeleteFlag)
                    {
                        item.Delete();
                        child.Remove(item);
                    }
                    else
                    {
                        item.Save();
                    }
                }
            }
            DataStore.Store(this);
            m_saved = Snapshot();
            return true;
        }

        public virtual void Delete()
        {
            DataStore.Remove(this);
        }

        public void RejectChanges()
        {
            if (m_saved == null)
            {
                return;
            }
            foreach (var pair in m_saved)
            {
                if (pair.Value is ArrayList items)
                {
                    var list = (IList)pair.Key.GetValue(this);
                    list.Clear();
                    foreach (var item in items)
                    {
                        list.Add(item);
                        (item as ts_DataClass)?.RejectChanges();
                    }
                }
                else
                {
                    pair.Key.SetValue(this, pair.Value);
                }
            }
        }

        private IEnumerable<IList> ChildLists()
        {
            return Properties().Where(p => typeof(IList).IsAssignableFrom(p.PropertyType)).Select(p => (IList)p.GetValue(this)).Where(l => l != null);
        }

        private IEnumerable<PropertyInfo> Properties()
        {
            return GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.Name != nameof(Id));
        }

        private Dictionary<PropertyInfo, object> Snapshot()
        {
            return Properties().ToDictionary(p => p, p => p.GetValue(this) is IList list ? new ArrayList(list) : p.GetValue(this));
        }
    }

    /// <summary>A loaded set of records.</summary>
    public class ts_DataClass_C<T> : List<T> where T : ts_DataClass
    {
        public ts_DataClass_C()
        {
        }

        public ts_DataClass_C(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>Hands every parent the children whose key equals the parent's id.</summary>
        public static void SetChildData2<TChild>(IEnumerable<T> parents, IEnumerable<TChild> children, Func<TChild, int> parentKey, Action<T, List<TChild>> setChildren)
        {
            var lookup = children.ToLookup(parentKey);
            foreach (var parent in parents)
            {
                setChildren(parent, lookup[parent.Id].ToList());
            }
        }
    }

    /// <summary>The connection handed to the collection constructors; the store needs none.</summary>
    public class ts_Connection
    {
    }

    public enum FieldDataType
    {
        String,
        Int,
        Decimal,
        Date,
        Bool
    }
}
