// Stands in for DLibConnector of the host product: DLibAPI, the access to the main database, here
// an in-memory DBase with the tables "events" and "descriptions" that the host opens.
using System;
using System.Collections.Generic;
using DLib.v2;

namespace DLibConnector
{
    public class DBase
    {
        private readonly Dictionary<string, DTable> m_tables = new Dictionary<string, DTable>();

        public DBase(string id)
        {
            Id = id;
            foreach (string name in new[] { "events", "descriptions" })
                m_tables[name] = new DTable(name);
        }

        public string Id { get; private set; }

        public DTable GetTable(string name)
        {
            DTable table;
            if (!m_tables.TryGetValue(name, out table))
                throw new ArgumentException(string.Format("Database {0} has no table '{1}'.", Id, name));
            return table;
        }
    }

    public static class DLibAPI
    {
        private static DBase m_mainDBase;

        /// <summary>The host opens its main database here; a new id tells the readers that it changed.</summary>
        public static void SetMainDBase(DBase dbase)
        {
            m_mainDBase = dbase;
        }

        public static DBase GetMainDBase()
        {
            DBase dbase = m_mainDBase;
            if (dbase == null)
                throw new InvalidOperationException("No main database is open.");
            return dbase;
        }

        public static DTable GetMainDBaseTable(string name)
        {
            return GetMainDBase().GetTable(name);
        }

        /// <summary>False when there is no main database or no such table.</summary>
        public static bool MainDBaseInsertNRows(string table, List<DRow> rows)
        {
            DBase dbase = m_mainDBase;
            if (dbase == null)
                return false;
            try
            {
                dbase.GetTable(table).Insert(rows);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
