/*
 * Holds the inputs of one export run: the enova session and context, an array of definition
 * strings and a From–To date range, each behind a plain get/set property.
 */
using System;
using System.Linq;
using Soneta.Business;

namespace EnovaDoKspXml.Forms
{
    class arguments
    {
        private Session session;
        private Context context;
        private string[] definitions;
        private DateTime from, to;
        public Soneta.Business.Session Session
        {
            get { return this.session; }
            set { this.session = value; }

        }
        public Soneta.Business.Context Context
        {
            get { return this.context; }
            set { this.context = value; }

        }
        public string[] Definitions
        {
            get {return this.definitions;}
            set {this.definitions=value;}
        }
        public DateTime From
        {
            get { return this.from; }
            set { this.from = value; }
        }
        public DateTime To
        {
            get { return this.to; }
            set { this.to = value; }
        }
        /// <summary>
        /// Sets session and context in one call; Definitions, From and To stay as they were and
        /// must be set on their own.
        /// </summary>
        public void set(Session session, Context context)
        {
            Session = session;
            Context = context;
        }
    }
}
