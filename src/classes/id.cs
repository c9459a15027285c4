/*
 * Wraps a Guid so that it serializes as a nested guid element.
 */
using System;


namespace EnovaDoKspXml.classes
{
    public class Id
    {
        public Guid guid { get; set; }

        public Id(){}
        public Id(Guid _guid) { guid = _guid; }
    }
}
