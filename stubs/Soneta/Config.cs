// Stand-in for the ERP host (Soneta.Config, Soneta.Tools): settings kept per login under a node
// and a name, and the login's stored files (in memory). Not the host itself.
using System;
using System.Collections.Generic;
using System.IO;
using Soneta.Business;

namespace Soneta.Config
{
    public enum AttributeType { _string, _int, _bool }

    public static class CfgManager
    {
        /// <summary>The stored value, or null when nothing is stored under the node and name.</summary>
        public static object GetValue(Session session, string node, string name)
            => session.Login.Config.TryGetValue(node + "/" + name, out object v) ? v : null;

        public static void SetValue(Session session, string node, string name, object value, AttributeType type)
            => session.Login.Config[node + "/" + name] = value;
    }
}

namespace Soneta.Tools
{
    public interface IStorageContext
    {
        string Name { get; }
    }

    public class StorageProvider
    {
        private class StorageContext : IStorageContext
        {
            public string Name { get; set; }
        }

        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        public IEnumerable<IStorageContext> GetContexts(bool all)
            => new IStorageContext[] { new StorageContext { Name = "Wszyscy operatorzy" } };

        public Stream GetStreamReader(string path)
            => files.TryGetValue(path, out byte[] data) ? new MemoryStream(data, false) : throw new FileNotFoundException(path);

        public Stream GetStreamWriter(string path, IStorageContext context) => new Writer(data => files[path] = data);

        private class Writer : MemoryStream
        {
            private readonly Action<byte[]> store;

            public Writer(Action<byte[]> store) => this.store = store;

            protected override void Dispose(bool disposing)
            {
                store(ToArray());
                base.Dispose(disposing);
            }
        }
    }

    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
