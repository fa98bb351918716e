// Stand-in for the ERP host (Soneta.Business): logins, sessions with an in-memory database per
// login, transactions, tables, contexts and the host's UI holders. Not the host itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Soneta.Business
{
    public abstract class Row
    {
        public Guid Guid { get; } = Guid.NewGuid();
        public Session Session { get; internal set; }
    }

    public interface ITransaction : IDisposable
    {
        void Commit();
    }

    public interface ISessionable
    {
        Session Session { get; }
    }

    public interface ICommittable
    {
        object OnCommitting(Context cx);
        object OnCommitted(Context cx);
    }

    /// <summary>One database, seeded from seed.xml, with its configuration and stored files.</summary>
    public class Login
    {
        internal readonly List<Row> Rows = new List<Row>();
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        internal readonly Dictionary<string, object> Config = new Dictionary<string, object>();
        internal readonly Soneta.Core.CoreConfig CoreConfig = new Soneta.Core.CoreConfig();
        public Soneta.Tools.StorageProvider StorageProvider { get; } = new Soneta.Tools.StorageProvider();
        public Session ConfigSession { get; }

        public Login()
        {
            ConfigSession = new Session(this);
            Seed.Load(this);
        }

        /// <summary>
        /// readOnly, config and name are ignored in this stub, so every session of a login can add
        /// and save rows; the host's read-only sessions cannot save changes.
        /// </summary>
        public Session CreateSession(bool readOnly, bool config, string name = null) => new Session(this);
    }

    public class Session : IDisposable
    {
        internal readonly List<Row> Added = new List<Row>();
        private readonly Dictionary<Type, Module> modules = new Dictionary<Type, Module>();

        internal Session(Login login) => Login = login;

        public Login Login { get; }

        internal IEnumerable<T> Rows<T>() where T : Row => Login.Rows.Concat(Added).OfType<T>();

        internal void Add(Row row)
        {
            row.Session = this;
            Added.Add(row);
        }

        public T Get<T>() where T : Module, new()
        {
            if (!modules.TryGetValue(typeof(T), out Module m))
                modules[typeof(T)] = m = new T { Session = this };
            return (T)m;
        }

        /// <summary>
        /// editMode is ignored in this stub, so rows can be added under Logout(false) too; the host
        /// accepts changes only inside a transaction opened with Logout(true).
        /// </summary>
        public ITransaction Logout(bool editMode) => new Transaction(this);

        /// <summary>Rows added in this session become seen by the login's other sessions.</summary>
        public void Save()
        {
            Login.Rows.AddRange(Added);
            Added.Clear();
        }

        public void InvokeChanged() { }

        public Context GetEmptyContext() => Context.Empty.Clone(this);

        public void Dispose() => Added.Clear();

        private class Transaction : ITransaction
        {
            private readonly Session session;
            private readonly int mark;
            private bool committed;

            public Transaction(Session session)
            {
                this.session = session;
                mark = session.Added.Count;
            }

            public void Commit() => committed = true;

            public void Dispose()
            {
                if (!committed && session.Added.Count > mark)
                    session.Added.RemoveRange(mark, session.Added.Count - mark);
            }
        }
    }

    public abstract class Module
    {
        public Session Session { get; internal set; }
    }

    public class Table<T> : IEnumerable<T> where T : Row
    {
        protected readonly Session session;

        public Table(Session session) => this.session = session;

        public T this[Guid guid] => this.FirstOrDefault(r => r.Guid == guid);

        public void AddRow(T row) => session.Add(row);

        public IEnumerator<T> GetEnumerator() => session.Rows<T>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A unique key: the first row that matches, or null.</summary>
    public class Key<TKey, T> : IEnumerable<T> where T : Row
    {
        private readonly IEnumerable<T> rows;
        private readonly Func<T, TKey, bool> match;

        public Key(IEnumerable<T> rows, Func<T, TKey, bool> match)
        {
            this.rows = rows;
            this.match = match;
        }

        public T this[TKey key] => rows.FirstOrDefault(r => match(r, key));

        public IEnumerator<T> GetEnumerator() => rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A non-unique key: every row that matches, as a sub-table.</summary>
    public class SubKey<TKey, T> where T : Row
    {
        private readonly IEnumerable<T> rows;
        private readonly Func<T, TKey, bool> match;

        public SubKey(IEnumerable<T> rows, Func<T, TKey, bool> match)
        {
            this.rows = rows;
            this.match = match;
        }

        public SubTable this[TKey key] => new SubTable(rows.Where(r => match(r, key)).ToList());
    }

    public class SubTable : IEnumerable<Row>
    {
        private readonly IEnumerable<Row> rows;

        public SubTable(IEnumerable<Row> rows) => this.rows = rows;

        public IEnumerator<Row> GetEnumerator() => rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class FieldCondition
    {
        public class Equal : FieldCondition
        {
            public Equal(string field, object value)
            {
                Field = field;
                Value = value;
            }

            public string Field { get; }
            public object Value { get; }
        }
    }

    /// <summary>The rows of a table filtered by a feature condition ("Features.Name" equal to a value).</summary>
    public class View : IEnumerable
    {
        private readonly IEnumerable<Row> rows;

        public View(IEnumerable<Row> rows) => this.rows = rows;

        public FieldCondition.Equal Condition { get; set; }

        public IEnumerator GetEnumerator()
        {
            var feature = Condition?.Field.Substring("Features.".Length);
            return rows.Where(r => feature == null || (r is IFeatures f && Equals(f.Features[feature], Condition.Value))).GetEnumerator();
        }
    }

    public interface IFeatures
    {
        Features Features { get; }
    }

    public class Features
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get => values.TryGetValue(name, out object v) ? v : null;
            set => values[name] = value;
        }
    }

    public class Context
    {
        private readonly Dictionary<Type, object> values = new Dictionary<Type, object>();

        public static Context Empty => new Context();

        public Session Session { get; private set; }
        public Login Login => Session?.Login;

        public Context Clone(Session session) => new Context { Session = session };

        public object this[Type type]
        {
            get => values.TryGetValue(type, out object v) ? v : null;
            set => values[type] = value;
        }

        public bool Contains(Type type) => values.ContainsKey(type);

        public void Set(object value) => values[value.GetType()] = value;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ContextAttribute : Attribute { }

    public class ContextBase : ISessionable
    {
        public ContextBase(Context context) => Context = context;

        public Context Context { get; }
        public Session Session => Context.Session;
    }

    /// <summary>Properties of pages kept per login under a key and a name.</summary>
    public static class ContextPropertyExtender
    {
        public static object LoadProperty(Context cx, object owner, string name, string key, object def)
            => cx.Login.Properties.TryGetValue(key + "/" + name, out object v) ? v : def;

        public static void SaveProperty(Context cx, object owner, string name, string key)
            => cx.Login.Properties[key + "/" + name] = owner.GetType().GetProperty(name).GetValue(owner);
    }

    /// <summary>A log whose lines go to standard output, each behind the log's name.</summary>
    public class Log
    {
        private readonly string name;

        public Log(string name, bool open = false) => this.name = name;

        public void WriteLine(object value) => Console.WriteLine("[" + name + "] " + value);

        public void WriteLine(string format, params object[] args)
            => WriteLine((object)(args.Length == 0 ? format : string.Format(format, args)));
    }

    /// <summary>A file handed over by the host; every GetStream starts again from the beginning.</summary>
    public class NamedStream
    {
        private readonly byte[] data;

        public NamedStream(string name, byte[] data)
        {
            Name = name;
            this.data = data;
        }

        public string Name { get; }
        public byte[] GetData() => data;
        public Stream GetStream() => new MemoryStream(data, false);
    }

    /// <summary>A question the host answers with a value of Type; the answer gives the next result.</summary>
    public class QueryContextInformation
    {
        private readonly Func<object, object> handler;

        private QueryContextInformation(Type type, Func<object, object> handler)
        {
            Type = type;
            this.handler = handler;
        }

        public static QueryContextInformation Create<T>(Func<T, object> handler)
            => new QueryContextInformation(typeof(T), v => handler((T)v));

        public Type Type { get; }
        public Context Context { get; set; }
        public string Caption { get; set; }

        public object Answer(object value) => handler(value);
    }

    public class LookupInfo
    {
        public LookupInfo(IEnumerable rows) => Rows = rows;

        public IEnumerable Rows { get; }
    }
}
