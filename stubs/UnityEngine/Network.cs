// Stand-in for the Unity engine's legacy networking (UnityEngine): Network.peerType and Disconnect,
// NetworkView and BitStream. No transport: while the host sets a peer type, each enabled view's
// OnSerializeNetworkView writes once a frame into Sent, and what the host puts in Receive is read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }

    public static class Network
    {
        public static NetworkPeerType peerType { get; set; }
        public static void Disconnect() => peerType = NetworkPeerType.Disconnected;
    }

    public struct NetworkMessageInfo { }

    public class BitStream
    {
        internal readonly List<object> values = new List<object>();
        int next;
        public bool isWriting { get; internal set; }
        public bool isReading => !isWriting;
        public BitStream(params object[] received) { values.AddRange(received); }
        public IReadOnlyList<object> Values => values;

        public void Serialize(ref Vector3 value) { if (isWriting) values.Add(value); else value = (Vector3)values[next++]; }
        public void Serialize(ref Quaternion value) { if (isWriting) values.Add(value); else value = (Quaternion)values[next++]; }
    }

    public class NetworkView : Behaviour
    {
        /// <summary>What the last frame's serialization wrote, and what the host has the other side send.</summary>
        public BitStream Sent { get; private set; }
        public readonly Queue<BitStream> Receive = new Queue<BitStream>();

        internal static void SerializeAll()
        {
            if (Network.peerType == NetworkPeerType.Disconnected) return;
            foreach (NetworkView view in EngineHost.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<NetworkView>()).Where(v => v.enabled).ToList())
            {
                view.Sent = new BitStream { isWriting = true };
                EngineHost.SendToObject(view.gameObject, "OnSerializeNetworkView", view.Sent, new NetworkMessageInfo());
                while (view.Receive.Count > 0)
                    EngineHost.SendToObject(view.gameObject, "OnSerializeNetworkView", view.Receive.Dequeue(), new NetworkMessageInfo());
            }
        }
    }
}
