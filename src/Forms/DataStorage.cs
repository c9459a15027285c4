/*
 * Groups integers by a string symbol: DataStorage keeps one List per symbol, and each List holds
 * its numbers once each in ascending order, while Uwagi carries a single string.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EnovaDoKspXml.Forms
{
    class List
    {
        List<Int32> list = new List<Int32>();
        string ssymbol = "";

        public string sSymbol
        {
            get { return ssymbol; }
        }

        internal List<Int32> Value
        {
            get { return list; }
        }

        /// <summary>
        /// A duplicate number is ignored, but the list is still re-sorted; e.g. adding 5, 3 and
        /// then 5 again leaves [3, 5].
        /// </summary>
        internal void Add(Int32 number, string symbol)
        {
            if (!list.Contains(number))
            {
                list.Add(number);
                ssymbol = symbol;
            }
            list.Sort();
        }
    }
    class Uwagi
    {
        public string Wynik { get; set; }
    }
    class DataStorage
    {
        Dictionary<string, List> storage = new Dictionary<string, List>();

        internal IEnumerable Values
        {
            get { return storage.Values; }
        }

        /// <summary>
        /// The first Add for a symbol creates its List and later calls reuse it, so each symbol
        /// maps to exactly one List.
        /// </summary>
        internal void Add(string sSymbol, Int32 iNumber)
        {
            if (storage.ContainsKey(sSymbol))
            {
                storage[sSymbol].Add(iNumber, sSymbol);
            }
            else
            {
                List list = new List();
                list.Add(iNumber, sSymbol);

                storage[sSymbol] = list;
            }
        }
    }
}
