// Stand-in for the game's server on AWS: Cognito identities (one per provider login) and Cognito Sync datasets (records with sync counts), kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

public static class CognitoServer
{
    static readonly Dictionary<string, string> s_logins = new Dictionary<string, string>();
    static readonly Dictionary<string, Dictionary<string, (string value, long syncCount)>> s_datasets = new Dictionary<string, Dictionary<string, (string, long)>>();

    //! The identity of a login: the one it was linked to, else the current identity when no login has it yet (then linked to it), else a new one.
    //! With no login (provider null): the current identity, or a new unauthenticated one.
    public static string GetIdentity(string pool, string provider, string token, string current)
    {
        lock (s_logins)
        {
            string unlinked = current != "" && !s_logins.ContainsValue(current) ? current : "us-east-1:" + Guid.NewGuid();
            if (provider == null) return current != "" ? current : unlinked;
            string login = pool + "|" + provider + "|" + token;
            if (!s_logins.TryGetValue(login, out string identity)) s_logins[login] = identity = unlinked;
            return identity;
        }
    }

    //! The records written after the sync count `since`, and the dataset's sync count now.
    public static Dictionary<string, string> Pull(string identity, string dataset, long since, out long syncCount)
    {
        lock (s_datasets)
        {
            var records = Records(identity, dataset);
            syncCount = records.Count == 0 ? 0 : records.Values.Max(r => r.syncCount);
            return records.Where(r => r.Value.syncCount > since).ToDictionary(r => r.Key, r => r.Value.value);
        }
    }

    //! Writes the records under the next sync count, which it returns.
    public static long Push(string identity, string dataset, Dictionary<string, string> changes)
    {
        lock (s_datasets)
        {
            Pull(identity, dataset, long.MaxValue, out long syncCount);
            if (changes.Count == 0) return syncCount;
            var records = Records(identity, dataset);
            foreach (var change in changes) records[change.Key] = (change.Value, syncCount + 1);
            return syncCount + 1;
        }
    }

    static Dictionary<string, (string value, long syncCount)> Records(string identity, string dataset)
    {
        string key = identity + "/" + dataset;
        if (!s_datasets.ContainsKey(key)) s_datasets[key] = new Dictionary<string, (string, long)>();
        return s_datasets[key];
    }
}
