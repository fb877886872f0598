// Stand-in for the DeltaDNA analytics SDK (not the SDK itself): events become JSON lines in an
// in-memory event store and in the log. Nothing goes over the network.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DeltaDNA {

    public class EventBuilder {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
    }

    public class SDK {
        public const string AUTO_GENERATED_USER_ID = null;
        public static readonly SDK Instance = new SDK();

        public string ClientVersion;
        public string UserID { get; private set; }
        public readonly IEventStore Events = new EventStore();

        // The user id is made once when AUTO_GENERATED_USER_ID is given.
        public void Init(string environmentKey, string collectURL, string engageURL, string userID) {
            UserID = userID ?? UserID ?? Guid.NewGuid().ToString();
        }

        public void RecordEvent(string eventName, EventBuilder eventParams) {
            string json = JsonSerializer.Serialize(new Dictionary<string, object> {
                { "eventName", eventName },
                { "userID", UserID },
                { "eventTimestamp", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff") },
                { "eventParams", eventParams.parameters }
            });
            Events.Push(json);
            Debug.Log(json);
        }
    }

    // Push fills the incoming queue; Swap hands it over to the outgoing one that Read returns.
    public class EventStore : IEventStore {
        private List<string> incoming = new List<string>();
        private List<string> outgoing = new List<string>();

        public bool Push(string obj) {
            incoming.Add(obj);
            return true;
        }

        public bool Swap() {
            if (outgoing.Count > 0) return false;
            List<string> swap = outgoing;
            outgoing = incoming;
            incoming = swap;
            return true;
        }

        public List<string> Read() { return new List<string>(outgoing); }

        public void Clear() {
            incoming.Clear();
            outgoing.Clear();
        }

        public void Dispose() { Clear(); }
    }
}
