// Stand-in for the back-office web service: its database, the tables of data.json kept in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace OmniService
{
    /// <summary>
    /// Each table is a JSON array of records named as the client's Repl* properties. A record's
    /// replication counter is its 1-based position in its table, so what is kept during the run
    /// (Keep) comes after everything loaded and reaches a client replicating changes.
    /// </summary>
    public class DataStore
    {
        readonly JObject root;

        public DataStore(string file)
        {
            root = JObject.Parse(File.ReadAllText(file));
        }

        public JArray Table(string name)
        {
            var table = root[name] as JArray;
            if (table == null)
            {
                table = new JArray();
                root[name] = table;
            }
            return table;
        }

        /// <summary>Adds a record sent to the service; it stays for the rest of the run.</summary>
        public void Keep(string table, JObject record)
        {
            Table(table).Add(record);
        }

        public JObject Find(string table, string field, string value)
        {
            return Table(table).OfType<JObject>().FirstOrDefault(r => (string)r[field] == value);
        }

        public static string Arg(JObject args, string name)
        {
            JToken value = args.GetValue(name, StringComparison.OrdinalIgnoreCase);
            return value == null || value.Type == JTokenType.Null ? "" : value.ToString();
        }

        /// <summary>A storeId or terminalId argument that names no store or terminal fails every call.</summary>
        public void CheckStoreAndTerminal(JObject args)
        {
            string storeId = Arg(args, "storeId");
            if (storeId != "" && Find("Stores", "Id", storeId) == null)
                throw new ServiceException(HttpStatusCode.BadRequest, "BadRequest", "Unknown store " + storeId);
            string terminalId = Arg(args, "terminalId");
            if (terminalId != "" && Find("Terminals", "Id", terminalId) == null)
                throw new ServiceException(HttpStatusCode.NotFound, "NotFound", "Unknown terminal " + terminalId);
        }

        /// <summary>
        /// One page of a table for the arguments storeId, batchSize, fullReplication and lastKey.
        /// Records with a StoreId belong to that store only. A full replication pages the records in
        /// key order after lastKey (a record key); otherwise it pages the records whose counter is
        /// after lastKey. LastKey is the key (or counter) of the page's last record, MaxKey the
        /// table's highest counter, RecordsRemaining what is left after the page. A batchSize of 0
        /// takes all.
        /// </summary>
        public JObject Page(JObject args, string table, string listName, string[] keyFields)
        {
            string storeId = Arg(args, "storeId");
            string lastKey = Arg(args, "lastKey");
            int batchSize;
            int.TryParse(Arg(args, "batchSize"), out batchSize);
            bool full = !Arg(args, "fullReplication").Equals("false", StringComparison.OrdinalIgnoreCase);

            JArray records = Table(table);
            var rows = records.OfType<JObject>()
                .Select((r, i) => new { Record = r, Counter = i + 1, Key = string.Join("|", keyFields.Select(f => (string)r[f] ?? "").ToArray()) })
                .Where(r => storeId == "" || string.IsNullOrEmpty((string)r.Record["StoreId"]) || (string)r.Record["StoreId"] == storeId);
            if (full)
                rows = rows.OrderBy(r => r.Key, KeyComparer.Instance).Where(r => lastKey == "" || KeyComparer.Instance.Compare(r.Key, lastKey) > 0);
            else
            {
                long after;
                long.TryParse(lastKey, out after);
                rows = rows.Where(r => r.Counter > after);
            }
            var selected = rows.ToList();
            var page = batchSize > 0 ? selected.Take(batchSize).ToList() : selected;

            var result = new JObject();
            result["RecordsRemaining"] = selected.Count - page.Count;
            result["LastKey"] = page.Count == 0 ? lastKey : full ? page[page.Count - 1].Key : page[page.Count - 1].Counter.ToString();
            result["MaxKey"] = records.Count.ToString();
            result[listName] = new JArray(page.Select(r => r.Record));
            return result;
        }

        /// <summary>Orders keys as numbers when both are numbers, else ordinally.</summary>
        class KeyComparer : IComparer<string>
        {
            public static readonly KeyComparer Instance = new KeyComparer();

            public int Compare(string x, string y)
            {
                long a, b;
                if (long.TryParse(x, out a) && long.TryParse(y, out b))
                    return a.CompareTo(b);
                return string.CompareOrdinal(x, y);
            }
        }
    }
}
