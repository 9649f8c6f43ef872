/*
 * Builds the online one-on-one scene in code through SceneBuilder and hands back its parts for
 * reading. Build makes the objects and their tags and wires them into OnlineGame_Script and
 * RandomMatchmaker. It then creates the car prefab, registers it with PhotonServer under
 * CarPrefabName, and opens the scene with b.Open. The selected car is read from PlayerPrefs during
 * Build, so it must be stored before Build is called. LocalCar looks up the driven car by tag each
 * time it is read.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online one-on-one scene: RandomMatchmaker, the camera, the online HUD that comes on when
/// the room is joined, and the "PlayerCar_" prefab of the selected car, registered with the
/// Photon stand-in. The opponent is the host's part, through PhotonServer.
/// </summary>
public class OnlineScene
{
    public RandomMatchmaker Matchmaker;
    public GameObject Camera, OnlineScreen, PauseButton, PauseMenu, OptionsMenu, InputController, Speed, DistanceBar, RoadBlocks, BackButton, Waiting, CarPrefab;
    public OnlineGame_Script Hud;
    public Text WaitingText, SpeedText;
    public Image OpponentBar, PlayerBar;
    public Material[] Paints;
    public Material BrakeOn, BrakeOff;

    /// <summary>
    /// Read anew on each access: SelectedCar "Nissan_GTR" gives "PlayerCar_Nissan_GTR", and with no
    /// key stored the name is "PlayerCar_Shelby_GT500KR_Pro_Touring".
    /// </summary>
    public string CarPrefabName => "PlayerCar_" + PlayerPrefs.GetString("SelectedCar", "Shelby_GT500KR_Pro_Touring");

    public static OnlineScene Build()
    {
        var s = new OnlineScene();
        var b = new SceneBuilder();
        s.Camera = b.Obj("MainCamera", "MainCamera");
        s.Camera.AddComponent<Camera>();
        s.Camera.AddComponent<MainCamera_OnlineScript>();
        GameObject canvas = b.Obj("Play_Canvas", "Play_CanvasGO");
        s.Waiting = b.Obj("Waiting", "Waiting_GO", canvas);
        s.WaitingText = s.Waiting.AddComponent<Text>();
        s.BackButton = b.Obj("BackButton", "Untagged", canvas);
        // The distance bar and the online screen start inactive. RandomMatchmaker is handed both
        // below, along with the waiting text and the back button, which are on from the start.
        s.DistanceBar = b.Obj("DistanceBar", "Untagged", canvas, false);
        s.OpponentBar = b.Picture("OpponentBar", s.DistanceBar);
        s.PlayerBar = b.Picture("PlayerBar", s.DistanceBar);
        s.OnlineScreen = b.Obj("OnlineScreen", "OnlineGame_GO", canvas, false);
        s.PauseButton = b.Obj("PauseButton", "PauseButton", s.OnlineScreen);
        s.InputController = b.Obj("InputController", "Untagged", s.OnlineScreen);
        b.Picture("NitroBar", s.OnlineScreen, "NitroBar");
        s.Speed = b.Obj("Speed", "Untagged", s.OnlineScreen);
        s.SpeedText = s.Speed.AddComponent<Text>();
        s.PauseMenu = b.Obj("PauseMenu", "Untagged", s.OnlineScreen, false);
        s.OptionsMenu = b.Obj("OptionsMenu", "Untagged", s.OnlineScreen, false);
        OnlineGame_Script hud = s.Hud = s.OnlineScreen.AddComponent<OnlineGame_Script>();
        hud.pauseBtn_GO = s.PauseButton;
        hud.inputController_GO = s.InputController;
        hud.speed_GO = s.Speed;
        hud.speed_text = s.SpeedText;
        hud.pauseMenu_Obj = s.PauseMenu;
        hud.optionsMenu_Obj = s.OptionsMenu;
        hud.transparent_back = SceneBuilder.Prefab("TransparentBack");
        hud.transparent_back.AddComponent<GUITexture>();
        hud.menu_music = SceneBuilder.Prefab("MenuMusic", "MenuMusic");
        hud.opponentBar = s.OpponentBar;
        hud.playerBar = s.PlayerBar;
        // Made with a null parent, so it sits outside the canvas. It goes to the matchmaker as
        // createRoadBlocks_GO and is switched off only after b.Open.
        s.RoadBlocks = b.Obj("RoadBlocks", "Untagged", null);

        RandomMatchmaker matchmaker = s.Matchmaker = b.Obj("Matchmaker").AddComponent<RandomMatchmaker>();
        matchmaker.waitingText = s.WaitingText;
        matchmaker.onlineScreen_GO = s.OnlineScreen;
        matchmaker.ditanceBar_GO = s.DistanceBar;
        matchmaker.createRoadBlocks_GO = s.RoadBlocks;
        matchmaker.back_Btn = s.BackButton;

        // The paints and brake materials must exist before BuildCarPrefab, which assigns these
        // references to the brake-light script; created afterwards, that script would keep nulls.
        s.Paints = new[] { new Material(), new Material(), new Material() };
        s.BrakeOn = new Material();
        s.BrakeOff = new Material();
        s.CarPrefab = s.BuildCarPrefab(b);
        // The prefab's name inside BuildCarPrefab and this registration key both come from
        // CarPrefabName during the same Build, so they match unless SelectedCar changes in
        // between.
        PhotonServer.RegisterPrefab(s.CarPrefabName, s.CarPrefab);
        b.Open();
        // Switched off after b.Open, so the road blocks object is active while the scene opens and
        // inactive afterwards.
        s.RoadBlocks.SetActive(false);
        return s;
    }

    /// <summary>The car as both players' devices spawn it: tagged OpponentCar until its owner re-tags it.</summary>
    GameObject BuildCarPrefab(SceneBuilder b)
    {
        // Tagged OpponentCar and given a body of PlayScene.CarMass (5), the same mass the offline
        // cars use.
        GameObject car = SceneBuilder.Prefab(CarPrefabName, "OpponentCar");
        SceneBuilder.Body(car, PlayScene.CarMass);
        PhotonView view = car.AddComponent<PhotonView>();
        GameObject body = b.Obj("CarBody", "Untagged", car);
        var vehicle = car.AddComponent<VehicleController_OnlineScript>();
        // The upgrade reader is added to the car itself rather than found on a SetterAndGetter
        // object, so each spawned car carries its own.
        vehicle.carProperties = car.AddComponent<CarUpgradeLevel_SetandGet>();
        vehicle.carbody = body;
        // Under CarBody, TempBody starts hidden and MainBody starts shown.
        vehicle.tempBody_GO = b.Obj("TempBody", "Untagged", body, false);
        vehicle.mainBody_GO = b.Obj("MainBody", "Untagged", body);
        vehicle.nitroAnimation_GO = b.Obj("NitroAnimation", "Untagged", car, false);
        vehicle.myPhotonView = view;
        // The result window is a separate panel, reached only through vehicle.oneOnOneGameOver_GO,
        // and its labels are its children.
        GameObject window = SceneBuilder.Panel("OneOnOneGameOver", "GameOver");
        var result = window.AddComponent<OneOnOne_OnlineScript>();
        result.gameover_totalgamecoins = b.Label("TotalCoins", window);
        result.OneOnOneStatus_titile = b.Label("Title", window);
        result.OneOnOne_mess = b.Label("Message", window);
        result.OneOnOne_cash = b.Label("Cash", window);
        result.quit_text = b.Label("Quit", window);
        result.transparent_back = SceneBuilder.Prefab("TransparentBack");
        result.menu_music = SceneBuilder.Prefab("MenuMusic", "MenuMusic");
        vehicle.oneOnOneGameOver_GO = window;
        car.AddComponent<NetworkPlayerMove>().vehicleScript = vehicle;
        var lights = car.AddComponent<showBrakeLightsOnApply_Online>();
        lights.vehicleControl_script = vehicle;
        lights.carPaints = Paints;
        lights.brakeON = BrakeOn;
        lights.brakeOFF = BrakeOff;
        lights.carBody_Renderer = b.Obj("MainPaint", "Untagged", body).AddComponent<Renderer>();
        lights.carBodyTemp_Renderer = b.Obj("TempPaint", "Untagged", body).AddComponent<Renderer>();
        lights.carBrakes_Renderer = b.Obj("BrakeLights", "Untagged", body).AddComponent<Renderer>();
        lights.brakeLightShaft_GO = b.Obj("BrakeShaft", "Untagged", body, false);
        GameObject plate = b.Obj("IconPlate", "Untagged", body);
        plate.AddComponent<Renderer>();
        // The icon plate gets the same PhotonView that the vehicle controller holds as
        // myPhotonView.
        plate.AddComponent<CustomizeOpponentIcon_Script>().photonView = view;
        return car;
    }

    /// <summary>
    /// Searched on each read. While no object carries the Car tag, the null-conditional gives null
    /// instead of throwing; the prefab itself starts tagged OpponentCar.
    /// </summary>
    public VehicleController_OnlineScript LocalCar => GameObject.FindGameObjectWithTag("Car")?.GetComponent<VehicleController_OnlineScript>();
}
