using UnityEngine;
using Xunit;

public class TagGameTests : GameTest
{
    /// <summary>
    /// Every prefab gets a PhotonView before its extra components and is registered under its name,
    /// so PhotonNetwork.Instantiate and OpponentJoins can build it by that name.
    /// </summary>
    static GameObject Prefab(string name, params System.Type[] components)
    {
        GameObject prefab = SceneBuilder.Prefab(name);
        prefab.AddComponent<PhotonView>();
        foreach (System.Type type in components) prefab.AddComponent(type);
        PhotonServer.RegisterPrefab(name, prefab);
        return prefab;
    }

    static void JoinRoom()
    {
        PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "1.0");
        PhotonNetwork.JoinOrCreateRoom("tag", new RoomOptions { maxPlayers = 4 }, TypedLobby.Default);
    }

    [Fact]
    public void OnlyThePlayerWhoIsItTagsAMonsterInRange()
    {
        var logic = new GameObject("GameLogic");
        logic.AddComponent<PhotonView>();
        logic.AddComponent<GameLogic>();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(51.47f, -1.33f, -255);
        new GameObject("Player").AddComponent<ClickDetector>();
        Prefab("monsterprefab", typeof(BoxCollider));
        JoinRoom();
        EngineHost.Step();
        // After the first step, the local player is number 1 and is it.
        Assert.Equal(1, GameLogic.playerWhoIsIt);
        PhotonServer.OpponentJoins("monsterprefab");
        Input.SetButton("Fire1", true);
        Input.mousePosition = new Vector3(640, 360, 0);
        // With the camera at z -255, a click at the screen centre leaves player 1 as it.
        EngineHost.Step();
        Assert.Equal(1, GameLogic.playerWhoIsIt);
        // Moving the camera to z -55 makes the same held click pass the tag to player 2 after one
        // step.
        camera.transform.position = new Vector3(51.47f, -1.33f, -55);
        EngineHost.Step();
        Assert.Equal(2, GameLogic.playerWhoIsIt);
        PhotonNetwork.Instantiate("monsterprefab", new Vector3(51.47f, -1.33f, -30), Quaternion.identity, 0);
        EngineHost.Step(2);
        Assert.Equal(2, GameLogic.playerWhoIsIt);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RemoteCharacterEasesToTheReceivedPoseAndLocalOneSendsItsOwn()
    {
        Prefab("character", typeof(myThirdPersonController), typeof(NetworkCharacter));
        JoinRoom();
        var local = (GameObject)PhotonNetwork.Instantiate("character", new Vector3(1, 2, 3), Quaternion.Euler(0, 45, 0), 0);
        local.GetComponent<myThirdPersonController>()._characterState = CharacterState.Jumping;
        PhotonServer.OpponentJoins("character");
        GameObject remote = PhotonServer.OpponentCar;
        var target = new Vector3(60, -1.33f, 10);
        PhotonServer.Send(remote, target, Quaternion.Euler(0, 90, 0), (int)CharacterState.Running);
        EngineHost.Step();
        // The local view sends its spawn position, rotation and state as an int, in that order.
        Assert.Equal(new object[] { new Vector3(1, 2, 3), Quaternion.Euler(0, 45, 0), (int)CharacterState.Jumping },
            local.GetComponent<PhotonView>().Sent.Values);
        Assert.Equal(CharacterState.Running, remote.GetComponent<myThirdPersonController>()._characterState);
        Vector3 before = remote.transform.position;
        EngineHost.Step();
        // Each frame the remote character covers a tenth of the remaining gap, so a 100-unit gap
        // shrinks to 90.
        Assert.True(remote.transform.position == Vector3.Lerp(before, target, 0.1f));
        EngineHost.Run(3);
        // After EngineHost.Run(3), the position must be within 0.01 units of the target and the
        // yaw within two decimal places of 90.
        Assert.InRange(Vector3.Distance(remote.transform.position, target), 0, 0.01f);
        Assert.Equal(90, remote.transform.eulerAngles.y, 2);
        Assert.Empty(EngineHost.Errors);
    }
}
