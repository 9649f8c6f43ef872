// Stand-in for Photon PUN, classic API (PhotonNetwork, PhotonView, Photon.MonoBehaviour and
// Photon.PunBehaviour): a game server, not rebuilt. An in-process room server with regions, open
// rooms and one opponent that PhotonServer, the host's side, plays. Callbacks are sent by name to
// every live behaviour on the next frame, as Photon's handler does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
    }
}

public enum CloudRegionCode { eu, us, asia }

public enum DisconnectCause { DisconnectByServerTimeout, ExceptionOnConnect }

public enum PhotonTargets { All }

public class PhotonPlayer
{
    public int ID { get; }
    public PhotonPlayer(int id) { ID = id; }
}

public class RoomOptions
{
    public bool isVisible = true;
    public byte maxPlayers;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public struct PhotonMessageInfo { }

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute { }

public class PhotonStream
{
    readonly List<object> values = new List<object>();
    int next;
    public PhotonStream(bool writing, params object[] received) { isWriting = writing; values.AddRange(received); }
    public bool isWriting { get; }
    public IReadOnlyList<object> Values => values;
    public void SendNext(object value) => values.Add(value);
    public object ReceiveNext() => values[next++];
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public bool isMine { get; internal set; } = true;
    public PhotonPlayer owner { get; internal set; }
    /// <summary>What this view wrote in the last frame's serialization (local views).</summary>
    public PhotonStream Sent { get; internal set; }
    internal readonly Queue<object[]> received = new Queue<object[]>();

    /// <summary>Calls the method on this view's object; the other players are the host's part.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) =>
        EngineHost.SendToObject(gameObject, methodName, parameters);
}

public static class PhotonNetwork
{
    internal sealed class Room
    {
        public string name; public CloudRegionCode region; public string version; public int maxPlayers = 2;
        public string opponentCar;
    }

    internal static readonly List<Room> rooms = new List<Room>();
    internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static readonly Queue<(string message, object[] args)> callbacks = new Queue<(string, object[])>();
    internal static Room room;
    internal static PhotonPlayer opponent;
    static CloudRegionCode region;
    static string version;

    public static bool connected { get; private set; }
    public static bool connectedAndReady => connected;
    public static bool isMasterClient { get; private set; }
    public static string ServerAddress { get; private set; }
    public static int sendRate { get; set; } = 20;
    public static int sendRateOnSerialize { get; set; } = 10;
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(-1);

    internal static void Queue(string message, params object[] args) => callbacks.Enqueue((message, args));

    public static bool ConnectToRegion(CloudRegionCode code, string gameVersion)
    {
        region = code;
        version = gameVersion;
        connected = true;
        ServerAddress = "app-" + code + ".exitgamescloud.com:5055";
        Queue("OnConnectedToMaster");
        return true;
    }

    public static bool JoinRandomRoom()
    {
        Room open = rooms.FirstOrDefault(r => r.region == region && r.version == version && r.opponentCar != null);
        if (!connected || open == null)
        {
            Queue("OnPhotonRandomJoinFailed");
            return false;
        }
        rooms.Remove(open);
        room = open;
        player = new PhotonPlayer(2);
        opponent = new PhotonPlayer(1);
        isMasterClient = false;
        Queue("OnJoinedRoom");
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        room = new Room { name = roomName, region = region, version = version, maxPlayers = roomOptions.maxPlayers };
        player = new PhotonPlayer(1);
        isMasterClient = true;
        Queue("OnJoinedRoom");
        return true;
    }

    public static void Disconnect()
    {
        if (!connected) return;
        connected = false;
        room = null;
        opponent = null;
        Queue("OnDisconnectedFromPhoton");
    }

    public static UnityEngine.Object Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) =>
        Spawn(prefabName, position, rotation, player);

    /// <summary>A clone of the prefab registered under the name, its views owned by the player.</summary>
    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner)
    {
        var map = new Dictionary<UnityEngine.Object, UnityEngine.Object>();
        GameObject clone = Cloning.Clone(prefabs[prefabName], position, rotation, map);
        foreach (PhotonView view in map.Values.OfType<PhotonView>())
        {
            view.owner = owner;
            view.isMine = owner == player;
        }
        clone.AwakeHierarchy();
        return clone;
    }

    internal static void DispatchCallbacks()
    {
        for (int n = callbacks.Count; n > 0; n--)
        {
            var (message, args) = callbacks.Dequeue();
            EngineHost.Broadcast(false, message, args);
            if (message == "OnJoinedRoom" && room?.opponentCar != null) PhotonServer.SpawnOpponentCar(room.opponentCar);
        }
    }

    /// <summary>Each frame in a room with the opponent: local views write, remote views read what the host gave them.</summary>
    internal static void Serialize()
    {
        if (room == null || opponent == null) return;
        foreach (PhotonView view in EngineHost.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<PhotonView>()).ToList())
        {
            if (view.isMine)
            {
                view.Sent = new PhotonStream(true);
                EngineHost.SendToObject(view.gameObject, "OnPhotonSerializeView", view.Sent, new PhotonMessageInfo());
            }
            else
                while (view.received.Count > 0)
                    EngineHost.SendToObject(view.gameObject, "OnPhotonSerializeView", new PhotonStream(false, view.received.Dequeue()), new PhotonMessageInfo());
        }
    }

    internal static void Reset()
    {
        rooms.Clear(); prefabs.Clear(); callbacks.Clear();
        room = null; opponent = null; connected = isMasterClient = false;
        ServerAddress = null; version = null;
        player = new PhotonPlayer(-1);
        sendRate = 20; sendRateOnSerialize = 10;
    }
}

/// <summary>
/// The host's side of the Photon stand-in: the prefabs that PhotonNetwork.Instantiate finds by
/// name, and the opponent's device: waiting in an open room, joining ours, sending its values,
/// leaving, or the link dropping.
/// </summary>
public static class PhotonServer
{
    public static GameObject OpponentCar { get; private set; }

    public static void RegisterPrefab(string name, GameObject prefab) => PhotonNetwork.prefabs[name] = prefab;

    public static void OpponentWaits(CloudRegionCode region, string gameVersion, string carPrefab) =>
        PhotonNetwork.rooms.Add(new PhotonNetwork.Room { name = "opponent", region = region, version = gameVersion, opponentCar = carPrefab });

    /// <summary>The opponent joins the room that we created, with its car.</summary>
    public static void OpponentJoins(string carPrefab)
    {
        PhotonNetwork.opponent = new PhotonPlayer(2);
        SpawnOpponentCar(carPrefab);
        PhotonNetwork.Queue("OnPhotonPlayerConnected", PhotonNetwork.opponent);
    }

    internal static void SpawnOpponentCar(string carPrefab) =>
        OpponentCar = PhotonNetwork.Spawn(carPrefab, new Vector3(51.47f, -1.33f, -5.357143f), Quaternion.identity, PhotonNetwork.opponent);

    /// <summary>Values that the opponent's device sends for its view of this object.</summary>
    public static void Send(GameObject remote, params object[] values) => remote.GetComponent<PhotonView>().received.Enqueue(values);

    /// <summary>The opponent leaves: its objects go, as Photon cleans up a leaving player's objects.</summary>
    public static void OpponentLeaves()
    {
        PhotonPlayer left = PhotonNetwork.opponent;
        PhotonNetwork.opponent = null;
        if (OpponentCar != null) UnityEngine.Object.Destroy(OpponentCar);
        PhotonNetwork.Queue("OnPhotonPlayerDisconnected", left);
    }

    public static void DropLink(DisconnectCause cause)
    {
        PhotonNetwork.Queue("OnConnectionFail", cause);
        PhotonNetwork.Disconnect();
    }
}
