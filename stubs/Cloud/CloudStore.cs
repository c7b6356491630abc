// The cloud server stand-in's state, kept in memory for the life of the process: accounts, sign-in sessions and,
// per account, what sync uploads (projects, profiles: settings, catalogues, forms, print templates, bids) and
// the project tag tree and tag maps.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Cloud
{
    /// <summary>One stored file and the sync facts the server keeps about it.</summary>
    sealed class CloudItem
    {
        public string Id;
        public string Type;
        public string Name;
        public string Tags;
        public int Revision;
        public string Creator;
        public DateTime CreatedTime;
        public string Modifier;
        public DateTime ModifiedTime;
        public bool IsDeleted;
        public bool IsArchived;
        public byte[] Data;
    }

    sealed class CloudAccount
    {
        public string Id;
        /// <summary>What the account was registered with (names, phone, business...).</summary>
        public IDictionary<string, string> Details;
        /// <summary>The survey's answers (JSON), once sent.</summary>
        public string Survey;
        public readonly Dictionary<string, CloudItem> Projects = new Dictionary<string, CloudItem>();
        public readonly Dictionary<string, CloudItem> Profiles = new Dictionary<string, CloudItem>();
        public XElement TagTree;
        /// <summary>Project tag and folder maps by project id.</summary>
        public readonly Dictionary<string, XElement> TagMaps = new Dictionary<string, XElement>();
    }

    sealed class CloudStore
    {
        readonly Dictionary<string, CloudAccount> _accounts = new Dictionary<string, CloudAccount>();
        readonly Dictionary<string, CloudAccount> _sessions = new Dictionary<string, CloudAccount>();

        /// <summary>The account of this id (trimmed, lower-case, as the client keeps it), made on first use.</summary>
        public CloudAccount Account(string id)
        {
            id = (id ?? string.Empty).Trim().ToLowerInvariant();
            CloudAccount account;
            if (!_accounts.TryGetValue(id, out account))
                _accounts[id] = account = new CloudAccount { Id = id };
            return account;
        }

        /// <summary>Opens a session for the account and returns its key, which the client keeps as a cookie.</summary>
        public string SignIn(CloudAccount account)
        {
            string session = Guid.NewGuid().ToString("N");
            _sessions[session] = account;
            return session;
        }

        public CloudAccount Session(string session)
        {
            CloudAccount account;
            return session != null && _sessions.TryGetValue(session, out account) ? account : null;
        }
    }
}
