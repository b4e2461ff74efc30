// Stand-in for the host's settings store (Jalbeno.Core.Settings): keeps XML-serialized copies in memory.
using System;
using System.Collections.Generic;
using System.Text;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Settings
{
    public struct SettingsInfo
    {
        public SettingsInfo(string section, string key)
        {
            Section = section;
            Key = key;
            Context = null;
        }

        public string Section { get; set; }
        public string Key { get; set; }
        public string Context { get; set; }
    }

    public interface ISettingsService
    {
        T GetGlobalSettingOrNew<T>() where T : new();
        void SetGlobalSetting<T>(T value);
        T GetUserSetting<T>(SettingsInfo settingsInfo);
        T GetUserSetting<T>(SettingsInfo settingsInfo, bool createNew);
        void SetUserSetting<T>(SettingsInfo settingsInfo, T value);
    }

    /// <summary>Every read returns a fresh copy, so changes reach the store only through a Set call.</summary>
    public class SettingsService : ISettingsService
    {
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        public T GetGlobalSettingOrNew<T>() where T : new()
        {
            return Read("global|" + typeof(T).FullName, out T value) ? value : new T();
        }

        public void SetGlobalSetting<T>(T value)
        {
            Write("global|" + typeof(T).FullName, value);
        }

        public T GetUserSetting<T>(SettingsInfo settingsInfo)
        {
            return GetUserSetting<T>(settingsInfo, false);
        }

        /// <summary>Without a stored value, createNew gives a new T (where T has a parameterless constructor), else default.</summary>
        public T GetUserSetting<T>(SettingsInfo settingsInfo, bool createNew)
        {
            if (Read(UserKey(settingsInfo), out T value))
            {
                return value;
            }
            return createNew && typeof(T).GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance<T>() : default(T);
        }

        public void SetUserSetting<T>(SettingsInfo settingsInfo, T value)
        {
            Write(UserKey(settingsInfo), value);
        }

        private static string UserKey(SettingsInfo info)
        {
            return "user|" + info.Section + "|" + info.Key + "|" + info.Context;
        }

        private bool Read<T>(string key, out T value)
        {
            value = default(T);
            if (!m_values.TryGetValue(key, out var xml))
            {
                return false;
            }
            if (xml != null)
            {
                value = (T)ts_Serialization.DeserializeFromXmlString(typeof(T), xml);
            }
            return true;
        }

        private void Write<T>(string key, T value)
        {
            m_values[key] = value == null ? null : ts_Serialization.SerializeToXmlString(typeof(T), value, Encoding.UTF8);
        }
    }
}
