/*
 * Stand-in for the enova365 host's Soneta.Business: a session over in-memory rows, views that
 * filter them by the FieldConditions the plug-in builds, transactions, features and the attributes
 * a host reads to find a plug-in's workers. Not the host's code; only the members the plug-in calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Soneta.Business
{
    public partial class Session
    {
        internal readonly List<Row> Rows = new List<Row>();
        internal string NazwaFirmy = "";
        internal Transaction transakcja;

        public Login Login { get; } = new Login();

        /// <summary>Opens an editing transaction; row changes made in it are undone unless it is committed.</summary>
        public ITransaction Logout(bool editMode)
        {
            return transakcja = new Transaction(this);
        }

        internal void Cofnij(Action akcja)
        {
            if (transakcja != null) transakcja.cofnij.Add(akcja);
        }
    }

    public class Login
    {
        public Operator Operator { get; } = new Operator();
    }

    public class Operator
    {
        public string Name { get; set; } = "";
    }

    public class Context
    {
        public Context(Session session)
        {
            Session = session;
        }

        public Session Session { get; }
    }

    public interface ITransaction : IDisposable
    {
        void Commit();
    }

    class Transaction : ITransaction
    {
        readonly Session session;
        internal readonly List<Action> cofnij = new List<Action>();

        internal Transaction(Session session)
        {
            this.session = session;
        }

        public void Commit()
        {
            cofnij.Clear();
        }

        public void Dispose()
        {
            cofnij.Reverse();
            foreach (Action akcja in cofnij) akcja();
            session.transakcja = null;
        }
    }

    public interface IRow
    {
        Features Features { get; }
    }

    public abstract class Row : IRow
    {
        public Session Session { get; set; }
        public Guid Guid { get; set; } = Guid.NewGuid();
        public Features Features { get; } = new Features();
    }

    public class Features
    {
        readonly Dictionary<string, object> wartosci = new Dictionary<string, object>();

        public ICollection<string> Definitions
        {
            get { return wartosci.Keys; }
        }

        public object this[string nazwa]
        {
            get { return wartosci[nazwa]; }
            set { wartosci[nazwa] = value; }
        }
    }

    /// <summary>A set of rows, such as a table or a row's children, from which views are made.</summary>
    public class SubTable : IEnumerable
    {
        protected readonly IEnumerable<Row> wiersze;

        public SubTable(IEnumerable<Row> wiersze)
        {
            this.wiersze = wiersze;
        }

        public View CreateView()
        {
            return new View(wiersze);
        }

        public IEnumerator GetEnumerator()
        {
            return wiersze.GetEnumerator();
        }
    }

    public class View : IEnumerable
    {
        readonly IEnumerable<Row> zrodlo;

        public View(IEnumerable<Row> zrodlo)
        {
            this.zrodlo = zrodlo;
        }

        public FieldCondition Condition { get; set; }
        public Context Context { get; set; }

        List<Row> Wiersze
        {
            get { return zrodlo.Where(r => Condition == null || Condition.Spelnia(r)).ToList(); }
        }

        public int Count
        {
            get { return Wiersze.Count; }
        }

        public object this[int index]
        {
            get { return Wiersze[index]; }
        }

        public SubTable SubTable
        {
            get { return new SubTable(Wiersze); }
        }

        public IEnumerator GetEnumerator()
        {
            return Wiersze.GetEnumerator();
        }
    }

    /// <summary>A condition on a row's field, named by a dotted path of properties; &amp; joins two.</summary>
    public abstract class FieldCondition
    {
        internal abstract bool Spelnia(object row);

        public static FieldCondition operator &(FieldCondition a, FieldCondition b)
        {
            if (a == null) return b;
            return new And(a, b);
        }

        static object Odczytaj(object row, string sciezka)
        {
            foreach (string nazwa in sciezka.Split('.'))
            {
                if (row == null) return null;
                row = row.GetType().GetProperty(nazwa).GetValue(row);
            }
            return row;
        }

        static int? Porownaj(object pole, object wartosc)
        {
            IComparable porownywalne = pole as IComparable;
            if (porownywalne == null) return null;
            return porownywalne.CompareTo(wartosc);
        }

        class And : FieldCondition
        {
            readonly FieldCondition a, b;

            public And(FieldCondition a, FieldCondition b)
            {
                this.a = a;
                this.b = b;
            }

            internal override bool Spelnia(object row)
            {
                return a.Spelnia(row) && b.Spelnia(row);
            }
        }

        /// <summary>A test of the value found at the path.</summary>
        public abstract class Pole : FieldCondition
        {
            readonly string sciezka;
            readonly Func<object, bool> test;

            protected Pole(string sciezka, Func<object, bool> test)
            {
                this.sciezka = sciezka;
                this.test = test;
            }

            internal override bool Spelnia(object row)
            {
                return test(Odczytaj(row, sciezka));
            }
        }

        public class Equal : Pole
        {
            public Equal(string pole, object wartosc) : base(pole, w => object.Equals(w, wartosc)) { }
        }

        public class GreaterEqual : Pole
        {
            public GreaterEqual(string pole, object wartosc) : base(pole, w => Porownaj(w, wartosc) >= 0) { }
        }

        public class LessEqual : Pole
        {
            public LessEqual(string pole, object wartosc) : base(pole, w => Porownaj(w, wartosc) <= 0) { }
        }

        public class In : Pole
        {
            public In(string pole, params object[] wartosci) : base(pole, w => wartosci.Contains(w)) { }
        }

        /// <summary>With isNull true the field must be empty, with false it must be set.</summary>
        public class Null : Pole
        {
            public Null(string pole, bool isNull) : base(pole, w => (w == null) == isNull) { }
        }

        public class FieldBool : Pole
        {
            public FieldBool(string pole) : base(pole, w => object.Equals(w, true)) { }
        }
    }

    /// <summary>Names a worker class that the host creates, hands a Context and offers the actions of.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class WorkerAttribute : Attribute
    {
        public WorkerAttribute(Type workerType)
        {
            WorkerType = workerType;
        }

        public Type WorkerType { get; }
    }

    /// <summary>Marks a worker's method as an action the user can start, under the given name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ActionAttribute : Attribute
    {
        public ActionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
