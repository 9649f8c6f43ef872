/*
 * Builds the offline play scene in code with SceneBuilder and returns its parts for reading. Every
 * object carries the tag the scripts look it up by. The HUD pieces are wired into
 * PlayerCar_MyScript, and the car's parts into CarControl_MyScript and VehicleController_MyScript.
 * The one SetterAndGetter component serves as the vehicle controller's carProperties. Traffic cars
 * are made last from the positions passed in, and b.Open runs once all of this is wired. Throttle
 * sets the Y value of one TCKInput axis.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The offline PlayGame scene, for the mode, atmosphere, drive directions and platform already in
/// PlayerPrefs and Application.platform, with traffic cars standing at the given places.
/// </summary>
public class PlayScene
{
    /// <summary>
    /// Mass of every body built here: the player car, the opponent prefab, the online opponent and
    /// each traffic car. OnlineScene also uses it for its car prefab.
    /// </summary>
    public const float CarMass = 5;
    public GameObject Car, Camera, Canvas, PauseButton, PauseMenu, InputController, Multiplier, Nitro;
    public GameObject GameOverPanel, ChallengePanel, PoliceChasePanel, OneOnOnePanel, WheelPrefab, ShieldEffect, BombEffect;
    public GameObject[] Tires, Traffic;
    public CarControl_MyScript Control;
    public VehicleController_MyScript Vehicle;
    public PlayerCar_MyScript Flow;
    public CreateTerrian_MyScript Track;
    public Text Score, BonusCash, OppositeTime, TimeLeft, PoliceKilled, GameOverScore, GameOverHighScore, GameOverCash, NumberPlate;
    public Image OpponentBar, PlayerBar, PowerUp;

    public static PlayScene Build(params Vector3[] traffic)
    {
        var s = new PlayScene();
        var b = new SceneBuilder();
        // Tagged SetterAndGetter for lookups by tag, and also handed straight to the vehicle
        // controller as carProperties.
        var upgrades = b.Obj("SetterAndGetter", "SetterAndGetter").AddComponent<CarUpgradeLevel_SetandGet>();
        s.Camera = b.Obj("MainCamera", "MainCamera");
        s.Camera.AddComponent<Camera>();
        s.Camera.AddComponent<MainCamera_MyScript>();
        // Matches the pose MainCamera_MyScript computes for the car placed below. x 52.98 is its
        // CENTER_XAXIS, y is -1.33 + height 4 = 2.67, and z is -5.357143 - distance 9 ≈ -14.36.
        s.Camera.transform.position = new Vector3(52.98f, 2.67f, -14.36f);
        GameObject fade = b.Obj("FadeObject", "FadeObject");
        // The Image is added first, because FadingCanvasScript takes it with GetComponent in
        // Awake.
        fade.AddComponent<Image>();
        fade.AddComponent<FadingCanvasScript>();

        s.Canvas = b.Obj("Play_Canvas", "Play_CanvasGO");
        s.PauseButton = b.Obj("PauseButton", "PauseButton", s.Canvas);
        s.InputController = b.Obj("InputController", "Untagged", s.Canvas);
        s.PauseMenu = b.Obj("PauseMenu", "Untagged", s.Canvas, false);
        s.PowerUp = b.Picture("PowerUpImage", s.Canvas, "PowerUpImage");
        b.Picture("NitroBar", s.Canvas, "NitroBar");
        // Each label sits in a tagged parent and carries a tag of its own, as do the two bars
        // under OpponentDistance.
        s.BonusCash = b.Label("SpeedCashText", b.Obj("SpeedCash", "SpeedCash_GO", s.Canvas), "SpeedCashText");
        s.OppositeTime = b.Label("OppositeDirectionTime", b.Obj("OppositeTime", "OppositeDirectionTime_GO", s.Canvas), "OppositeDirectionTime");
        s.Score = b.Label("ScoreBoard", b.Obj("ScoreBoard_GO", "ScoreBoard_GO", s.Canvas), "ScoreBoard");
        // Added to the Text's own object, because MainScoreBoard_MyScript reads its Text with
        // GetComponent in Awake. The label itself is tagged ScoreBoard.
        s.Score.gameObject.AddComponent<MainScoreBoard_MyScript>();
        GameObject distance = b.Obj("OpponentDistance", "OpponentDistance_GO", s.Canvas);
        s.OpponentBar = b.Picture("OpponentBar", distance, "OpponentBar");
        s.PlayerBar = b.Picture("PlayerBar", distance, "PlayerBar");
        s.Multiplier = b.Obj("MultiplierImage", "Untagged", s.Canvas, false);
        // Holds both the time left and the police count. PlayerCar_MyScript.Start shows it only in
        // Challenge and PoliceChase, so the count is hidden in the other modes as well.
        GameObject timeCount = b.Obj("TimeCount", "Untagged", s.Canvas);
        s.TimeLeft = b.Label("TimeLeft", timeCount);
        s.PoliceKilled = b.Label("PoliceKilled", timeCount);
        s.GameOverPanel = b.Obj("GameOver", "Untagged", s.Canvas, false);
        s.GameOverPanel.AddComponent<LeaderBoard_Andorid_Script>();
        s.GameOverScore = b.Label("Score", s.GameOverPanel);
        s.GameOverHighScore = b.Label("HighScore", s.GameOverPanel);
        s.GameOverCash = b.Label("BonusCash", s.GameOverPanel);
        s.ChallengePanel = b.Obj("Challenge", "Untagged", s.Canvas, false);
        s.PoliceChasePanel = b.Obj("PoliceChase", "Untagged", s.Canvas, false);
        s.OneOnOnePanel = b.Obj("OneOnOne", "Untagged", s.Canvas, false);

        GameObject player = b.Obj("Player", "Player");
        PlayerCar_MyScript flow = s.Flow = player.AddComponent<PlayerCar_MyScript>();
        flow.pauseBtn_GO = s.PauseButton;
        flow.inputController_GO = s.InputController;
        flow.pauseMenu_Obj = s.PauseMenu;
        flow.multiplierImage_GO = s.Multiplier;
        flow.timeCount_GO = timeCount;
        flow.timeCount_Text = s.TimeLeft;
        flow.policeKilled_Text = s.PoliceKilled;
        flow.gameOver_GO = s.GameOverPanel;
        flow.gameOver_Score_Text = s.GameOverScore;
        flow.gameOver_HighScore_Text = s.GameOverHighScore;
        flow.gameOver_BonusCash_Text = s.GameOverCash;
        flow.challenge_GO = s.ChallengePanel;
        // Each result panel's Text sits on the panel object itself and is set just before that
        // panel is activated.
        flow.challenge_Text = s.ChallengePanel.AddComponent<Text>();
        flow.policeChase_GO = s.PoliceChasePanel;
        flow.policeChase_Text = s.PoliceChasePanel.AddComponent<Text>();
        flow.oneOnOne_GO = s.OneOnOnePanel;
        flow.oneOnOne_Text = s.OneOnOnePanel.AddComponent<Text>();
        flow.cameraAndShare_GO = SceneBuilder.Panel("CameraAndShare");
        flow.game_music = SceneBuilder.Prefab("GameMusic", "GameMusic");
        // Tagged RainStrom, spelled as PlayerCar_MyScript searches for it. These music tags let
        // checkAndCreateGameMusic find an existing copy and skip making another.
        flow.rain_music = SceneBuilder.Prefab("RainStorm", "RainStrom");
        flow.menu_music = SceneBuilder.Prefab("MenuMusic", "MenuMusic");

        s.Track = b.Obj("Terrain").AddComponent<CreateTerrian_MyScript>();
        s.Track.day_env = SceneBuilder.Prefabs("Day_", 7);
        s.Track.rain_env = SceneBuilder.Prefabs("Rain_", 7);
        s.Track.night_env = SceneBuilder.Prefabs("Night_", 7);
        s.Track.desert_env = SceneBuilder.Prefabs("Desert_", 7);
        s.Track.snow_env = SceneBuilder.Prefabs("Snow_", 6);
        s.Track.fencings_env = SceneBuilder.Prefabs("Fencing_", 5);

        // Tagged Car and placed on the camera's centre line, x 52.98.
        s.Car = b.Obj("PlayerCar", "Car");
        s.Car.transform.position = new Vector3(52.98f, -1.33f, -5.357143f);
        SceneBuilder.Body(s.Car, CarMass);
        s.Car.AddComponent<NetworkView>().enabled = false;
        s.Car.AddComponent<UpdateMultiplayerPosition>().enabled = false;
        s.Car.AddComponent<Animator>();
        GameObject body = b.Obj("CarBody", "Untagged", s.Car);
        s.Nitro = b.Obj("NitroAnimation", "Untagged", s.Car, false);
        // Four tires, each with a StockWheel child. The three wheel prefab slots all take the same
        // Wheel prefab.
        s.Tires = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            s.Tires[i] = b.Obj("Tire" + i, "Untagged", s.Car);
            b.Obj("StockWheel", "Untagged", s.Tires[i]);
        }
        s.NumberPlate = b.Label("NumberPlate", body);
        s.WheelPrefab = SceneBuilder.Prefab("Wheel");
        CarControl_MyScript control = s.Control = s.Car.AddComponent<CarControl_MyScript>();
        control.carbody = body;
        control.tempBody_GO = b.Obj("TempBody", "Untagged", body, false);
        control.mainBody_GO = b.Obj("MainBody", "Untagged", body);
        control.car_shadow = b.Obj("Shadow", "Untagged", s.Car);
        control.carTires = s.Tires;
        control.carTiersPrefabs = new[] { s.WheelPrefab, s.WheelPrefab, s.WheelPrefab };
        control.rearNumberPlate = s.NumberPlate;
        control.headlights = SceneBuilder.Prefab("HeadLights");
        control.coplights = SceneBuilder.Prefab("CopLights");
        control.coplights_bike = SceneBuilder.Prefab("CopLightsBike");
        control.explosionanim = SceneBuilder.Prefab("Explosion");
        control.capturedanim = SceneBuilder.Prefab("Captured");
        // One ExtraLifeAd panel fills the paid, free and iOS ad slots alike.
        control.unityAds_Android_Paid = control.unityAds_Android_Free = control.unityAds_IOS = SceneBuilder.Panel("ExtraLifeAd");
        control.engineSound_Clip = new AudioClip();
        control.explosionsound = new AudioClip();
        // A single opponent prefab fills all 20 slots, so any index gives a car driven by
        // OpponentCar_MyScript with a body of CarMass.
        GameObject opponent = SceneBuilder.Prefab("OpponentCar");
        SceneBuilder.Body(opponent, CarMass);
        opponent.AddComponent<OpponentCar_MyScript>();
        control.opponentCarsPrefabs = new GameObject[20];
        for (int i = 0; i < 20; i++) control.opponentCarsPrefabs[i] = opponent;

        VehicleController_MyScript vehicle = s.Vehicle = s.Car.AddComponent<VehicleController_MyScript>();
        // The same SetterAndGetter component made at the top, not a second one.
        vehicle.carProperties = upgrades;
        vehicle.carbody = body;
        vehicle.nitroAnimation_GO = s.Nitro;
        vehicle.emptySprite = SceneBuilder.Sprite(1);
        vehicle.sheildSprite = SceneBuilder.Sprite(2);
        vehicle.explosionSprite = SceneBuilder.Sprite(3);
        vehicle.sheildEffect = s.ShieldEffect = SceneBuilder.Prefab("ShieldEffect");
        vehicle.bombExplosionEffect = s.BombEffect = SceneBuilder.Prefab("BombExplosion");

        // Only when GameType is Online: each of these objects takes its name as its tag, and an
        // OpponentCar object gets a body of CarMass.
        if (PlayerPrefs.GetString("GameType", "Offline") == "Online")
        {
            foreach (string tag in new[] { "OpponentAlive", "PlayerCanWin", "OpponentCanWin", "PlayerAlive" }) b.Obj(tag, tag);
            SceneBuilder.Body(b.Obj("OpponentCar", "OpponentCar"), CarMass);
        }

        // One Traffic-tagged car per position passed. Build() with no arguments makes none and
        // leaves an empty array.
        s.Traffic = new GameObject[traffic.Length];
        for (int i = 0; i < traffic.Length; i++)
        {
            s.Traffic[i] = b.Obj("TrafficCar" + i, "Traffic");
            SceneBuilder.Body(s.Traffic[i], CarMass);
            s.Traffic[i].transform.position = traffic[i];
        }
        // Runs only after every component and reference above is in place.
        b.Open();
        return s;
    }

    /// <summary>Holds the throttle of the default tilt controls.</summary>
    public static void Throttle(float value) => TouchControlsKit.TCKInput.SetAxis("DPad_TILTING_ACCELRATION", TouchControlsKit.AxisType.Y, value);
}
