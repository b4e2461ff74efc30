// Stand-in for the host framework's date and file helpers (Jalbeno.Framework.Tools).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Framework.Tools
{
    /// <summary>A closed date span from Start to End.</summary>
    public struct Zeitraum : IFormattable
    {
        public Zeitraum(DateTime start, DateTime end)
        {
            if (end < start)
            {
                throw new ArgumentException("The end lies before the start.", nameof(end));
            }
            Start = start;
            End = end;
        }

        public DateTime Start { get; }
        public DateTime End { get; }

        public bool ContainsDate(DateTime date)
        {
            return date >= Start && date <= End;
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>"PrittyPrint" gives "01.01.2026 - 31.12.2026", "MM/yy" gives "01/26 - 12/26", others short dates.</summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            var provider = formatProvider ?? CultureInfo.CurrentCulture;
            var dateFormat = format == "MM/yy" ? "MM/yy" : "d";
            return Start.ToString(dateFormat, provider) + " - " + End.ToString(dateFormat, provider);
        }
    }

    public static class Date
    {
        public static DateTime Today => DateTime.Today;
    }

    public static class ts_DateTime
    {
        /// <summary>The period cost figures are computed for; by default the current calendar year.</summary>
        public static Zeitraum BaseDatePeriod { get; set; } = new Zeitraum(new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31));
    }

    public static class ts_Tools
    {
        public static List<KeyValuePair<T, string>> EnumToList<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(v => new KeyValuePair<T, string>(v, ((Enum)(object)v).ConvertToString())).ToList();
        }
    }

    public static class ts_FileTools
    {
        /// <summary>A free file name in the temp folder's StubDocuments\folder directory.</summary>
        public static string GetFileName(string extension, string folder, string title)
        {
            var directory = Path.Combine(Path.GetTempPath(), "StubDocuments", folder ?? string.Empty);
            Directory.CreateDirectory(directory);
            var name = string.IsNullOrEmpty(title) ? "file" : title;
            var fileName = Path.Combine(directory, name + extension);
            for (var i = 1; File.Exists(fileName); i++)
            {
                fileName = Path.Combine(directory, name + " (" + i + ")" + extension);
            }
            return fileName;
        }
    }

    public static class ts_Serialization
    {
        public static string SerializeToXmlString(Type type, object value, Encoding encoding)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, encoding))
                {
                    new XmlSerializer(type).Serialize(writer, value);
                }
                return encoding.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }

        public static object DeserializeFromXmlString(Type type, string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
