// Stand-in for the game's server on AWS: Cognito identities (one per provider login) and Cognito Sync datasets (records with sync counts),
// kept in the data folder's server/identities.json and server/datasets.json (DataFolder): read on each call, written on each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class CognitoServer
{
    record Record(string value, long syncCount);

    static readonly object s_lock = new object();

    //! The identity of a login: the one it was linked to, else the current identity when no login has it yet (then linked to it), else a new one.
    //! With no login (provider null): the current identity, or a new unauthenticated one.
    public static string GetIdentity(string pool, string provider, string token, string current)
    {
        lock (s_lock)
        {
            var logins = read<Dictionary<string, string>>("identities.json");
            // The region is always us-east-1 here, whatever the pool; Cognito gives an identity
            // the region of its pool.
            string unlinked = current != "" && !logins.ContainsValue(current) ? current : "us-east-1:" + Guid.NewGuid();
            if (provider == null) return current != "" ? current : unlinked;
            string login = pool + "|" + provider + "|" + token;
            if (!logins.TryGetValue(login, out string identity))
            {
                logins[login] = identity = unlinked;
                write("identities.json", logins);
            }
            return identity;
        }
    }

    //! The records written after the sync count `since`, and the dataset's sync count now.
    public static Dictionary<string, string> Pull(string identity, string dataset, long since, out long syncCount)
    {
        lock (s_lock)
        {
            var records = read<Dictionary<string, Dictionary<string, Record>>>("datasets.json").GetValueOrDefault(identity + "/" + dataset) ?? new Dictionary<string, Record>();
            syncCount = countOf(records);
            return records.Where(r => r.Value.syncCount > since).ToDictionary(r => r.Key, r => r.Value.value);
        }
    }

    //! Writes the records under the next sync count, which it returns.
    public static long Push(string identity, string dataset, Dictionary<string, string> changes)
    {
        lock (s_lock)
        {
            var datasets = read<Dictionary<string, Dictionary<string, Record>>>("datasets.json");
            string key = identity + "/" + dataset;
            if (!datasets.ContainsKey(key)) datasets[key] = new Dictionary<string, Record>();
            long syncCount = countOf(datasets[key]);
            if (changes.Count == 0) return syncCount;
            foreach (var change in changes) datasets[key][change.Key] = new Record(change.Value, syncCount + 1);
            write("datasets.json", datasets);
            return syncCount + 1;
        }
    }

    static long countOf(Dictionary<string, Record> records) { return records.Count == 0 ? 0 : records.Values.Max(r => r.syncCount); }

    static T read<T>(string name) where T : new()
    {
        string file = Path.Combine(DataFolder.get("server"), name);
        return File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file)) : new T();
    }

    static void write(string name, object state)
    {
        File.WriteAllText(Path.Combine(DataFolder.get("server"), name), JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true }));
    }
}
