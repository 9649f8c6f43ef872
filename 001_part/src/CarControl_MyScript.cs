/*
 * Drives the player's vehicle. It loads the chosen vehicle's tuning, mode and options from
 * PlayerPrefs, builds its wheels, lights and plate, then each frame sets the engine pitch band and
 * each physics step runs speed, lane clamping, scoring and distance. Awake must run before Start,
 * because Start and the one-on-one setup read the tuning, gameMode and gameType loaded there.
 * Update and FixedUpdate do nothing until Start has found the PlayerCar_MyScript component.
 * Collisions, triggers and timers feed a shared death flag and a reset coroutine guarded by
 * timeTrailDeath. The endings freeze the rigidbody and hand the result screen to
 * PlayerCar_MyScript, and other scripts reach the controller through the static
 * carControl_Instance.
 */
using System;
using Boo.Lang.Runtime;

[System.Serializable]
[UnityEngine.AddComponentMenu("Assests/Scripts/CarControl_MyScript")]
public class CarControl_MyScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other scripts hold one reference to the live
    /// controller; a second instance would overwrite it.
    /// </summary>
    [NonSerialized]
    public static CarControl_MyScript carControl_Instance;
    public UnityEngine.GameObject camera_Obj;
    public PlayerCar_MyScript playercar_Script;
    public MainScoreBoard_MyScript mainScoreBoard_Script;
    public MainCamera_MyScript cam_Script;
    public string accelrationType;
    public float MAX_TIMESCALE;
    /// <summary>
    /// Speed thresholds that end each of the five gears, rebuilt from topSpeed in
    /// setCarPropertiesFromPreference; updateCarGear walks them in order, so they must stay
    /// ascending.
    /// </summary>
    public int[] gearRatio = new int[5];
    /// <summary>
    /// Passed to the Challenge result screen by showGameOverScreen.
    /// </summary>
    public bool challengeCompleted;
    public int gameSound;
    public UnityEngine.GameObject unityAds_Android_Paid;
    public UnityEngine.GameObject unityAds_Android_Free;
    public UnityEngine.GameObject unityAds_IOS;
    public float speed_factor;
    public UnityEngine.Vector3 startingPosition;
    public UnityEngine.AudioClip explosionsound;
    public UnityEngine.GameObject explosionanim;
    public UnityEngine.GameObject capturedanim;
    UnityEngine.Vector3 toPos;
    public bool accelerationPressed;
    public string controlMode = "BUTTONS";
    public bool brakeApplied;
    public float maxTorque;
    public float topSpeed;
    public float brakeFactor;
    public UnityEngine.GameObject collidedSound;
    public float inputAxis;
    public string selectedCar;
    /// <summary>
    /// Once true, FixedUpdate stops driving and scoring, and collisions and thief captures are
    /// ignored; resetGame clears it.
    /// </summary>
    public bool death;
    /// <summary>
    /// When set, the next FixedUpdate turns it into a death and starts the game-over sequence.
    /// </summary>
    public bool timeTrailEnded;
    public string gameMode;
    /// <summary>
    /// Accumulated by calculateDistance every live physics step, except in PoliceChase.
    /// </summary>
    public float distance;
    public float oppositeDistanceTime;
    /// <summary>
    /// Seconds spent within 3 of topSpeed, added in Update.
    /// </summary>
    public float highSpeedTime;
    public float bonusCash;
    /// <summary>
    /// 1 normally, 2 when the DoubleCash preference is anything but "false"; only
    /// calculateBonusCash uses it.
    /// </summary>
    private int doubleCashMutiplier = 1;
    public int MAXOVERTAKE_SCORE;
    /// <summary>
    /// Set each physics step from rigidbody velocity magnitude times 2.2, rounded to a whole
    /// number, so it is never negative; gearing, scoring and crash checks all read it.
    /// </summary>
    public float currentSpeed = 0;
    private float maxSteeringAngle = 600;
    private float maxSteeringAngle_testing = 500;
    float steeringangle;
    private bool mobileDevice;

    public UnityEngine.GameObject skidSound_GO;
    public float carBody_startingPosition;
    public float ALLCAR_MAXSPEED = 250;
    /// <summary>
    /// Lane split on the x axis: with LeftSide opposite traffic, x below 53 counts as the opposite
    /// lane, and with RightSide, x above 53 does.
    /// </summary>
    private float OPPOSITEDIRECTION_MAX = 53;

    public bool gamePaused;
    /// <summary>
    /// Read from the DriveDirections preference with a default of 2; only the value 2 turns on the
    /// opposite-lane timer and its label.
    /// </summary>
    public int driveDirection;
    public string atmosphereName;
    public UnityEngine.GameObject carbody;
    public float bottomSpeed = 25;
    public bool boundaryCollided;
    /// <summary>
    /// Positions the car is snapped to when FixedUpdate finds it past 47.61 or 58.43, slightly
    /// inside those limits; setNewTimeTrialPosition also uses them to decide whether to keep the
    /// current x.
    /// </summary>
    private float leftBoundAxis = 47.69f;
    private float rightBoundAxis = 58.35f;

    private float trans_z;
    private float trans_temp;
    /// <summary>
    /// Number of thief cars captured in PoliceChase, shown on that mode's result screen.
    /// </summary>
    public int policeCar_Killed;
    public bool bonusMode;
    public UnityEngine.GameObject headlights;
    public UnityEngine.GameObject coplights;
    public UnityEngine.GameObject coplights_bike;
    public string turnDirection;
    float enginePitch;
    private UnityEngine.UI.Text speedCash_text;
    private UnityEngine.GameObject speedCash_GO;
    private UnityEngine.UI.Text oppositeTime_Text;
    private UnityEngine.GameObject oppositeTime_GO;
    private UnityEngine.GameObject scoreboard_GO;
    /// <summary>
    /// Once true, showGameOverScreen skips the video-ad offer in Endless mode; Start sets it true
    /// up front except on ordinary mobile builds, and the first Endless death sets it.
    /// </summary>
    public bool extraLifeShown;
    public string OppoTraffic;
    public float handlingFactor;
    /// <summary>
    /// Guards resetCarPosition so only one reset runs at a time; it stays true through the
    /// quarter-second fade.
    /// </summary>
    public bool timeTrailDeath;
    public FadingCanvasScript fadeObject_script;
    /// <summary>
    /// Per-vehicle wheel scale, indexed by getCarIndex; setCarWheels skips both bike names, whose
    /// indices 12 and 24 hold zero here.
    /// </summary>
    private float[] scalefactor_Array = new float[] { 69.40075f, 48.9216f, 49.5734f, 69.40075f, 53.49561f, 48, 72.75648f, 50.46816f, 48.9216f, 51.77296f, 69.40075f, 48.9216f, 0, 48.62921f, 48.9216f, 54.16692f, 48.9216f, 54.99483f, 48.9216f, 54.47668f, 48.9216f, 69.40075f, 53.47468f, 53.31061f, 0, 48.9216f, 52.62442f, 48.9216f, 54.56669f, 48.9216f, 55.89879f, 48.9216f };
    public UnityEngine.GameObject[] carTiersPrefabs;
    public UnityEngine.GameObject[] opponentCarsPrefabs;
    public UnityEngine.UI.Text rearNumberPlate;

    private UnityEngine.UI.Text opponentCarDistace_Text;
    private UnityEngine.GameObject opponentCarDistance_GO;
    public UnityEngine.GameObject opponentCar_Obj;
    public UnityEngine.Animator anim;
    public string carXAnimation;
    public string carZAnimation;
    public bool leftTurnSkid;
    public bool rightTurnSkid;
    public UnityEngine.GameObject leftOvertakeCollider;
    public UnityEngine.GameObject rightOvertakeCollider;

    public UnityEngine.AudioSource engineSound;
    public UnityEngine.AudioClip engineSound_Clip;
    UnityEngine.Color red_color;
    UnityEngine.Color green_color;
    public UnityEngine.GameObject policecar;
    public UnityEngine.GameObject policeCar_Obj;
    private float rotation_x;
    private float rotation_z;
    private float inputrotationaxis_z;
    public UnityEngine.Rigidbody playerCar_RigidBody;
    public UnityEngine.Transform playerCar_Transform;
    public UnityEngine.Transform carBody_Transform;
    private float gearMinValue;
    private float gearMaxValue;
    private int rotation_speed = 14;
    /// <summary>
    /// 1 normally and 5 while a multiplier pickup is active; passed to the scoreboard each scoring
    /// step.
    /// </summary>
    private int scoreMultiplier = 1;
    public UnityEngine.GameObject car_shadow;
    public UnityEngine.GameObject oppoDied_GO;
    private UnityEngine.GameObject opponentAlive_GO;
    private UnityEngine.GameObject playerCanWin_GO;
    private int topHandling;
    bool highspeedReached;
    private float handMultiplier;
    private string gameType;
    public UnityEngine.GameObject tempBody_GO;
    public UnityEngine.GameObject mainBody_GO;
    public float inputAcceleration_X;
    public UnityEngine.GameObject[] carTires;
    /// <summary>
    /// Runs before Start, so everything loaded here is ready when Start builds the opponent, lights
    /// and wheels.
    /// </summary>
    public virtual void Awake()
    {
        carControl_Instance = this;
        checkAndEnableNetworkObjects();

        // A value of -1 leaves frame pacing to the platform default.
        UnityEngine.Application.targetFrameRate = -1;
        selectedCar = UnityEngine.PlayerPrefs.GetString("SelectedCar", "Shelby_GT500KR_Pro_Touring");
        // Needs selectedCar from the line above and an active object tagged SetterAndGetter in the
        // scene; it fills maxTorque, topSpeed and the gear table.
        setCarPropertiesFromPreference();
        // gameMode is read here, before Start, because setDoubleCashMultiplier checks it to set up
        // OneOnOne races.
        gameMode = UnityEngine.PlayerPrefs.GetString("GameMode", "Endless");
        gameType = UnityEngine.PlayerPrefs.GetString("GameType", "Offline");
        camera_Obj = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera");
    }
    /// <summary>
    /// Runs as a coroutine so it can wait once for the player object; until it reaches that point,
    /// playercar_Script stays null and Update and FixedUpdate return at once.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        inputAcceleration_X = UnityEngine.PlayerPrefs.GetFloat("InputAcceleration_X", 0.0f);
        playerCar_RigidBody = gameObject.GetComponent<UnityEngine.Rigidbody>();
        playerCar_Transform = gameObject.GetComponent<UnityEngine.Transform>();
        carBody_Transform = carbody.gameObject.GetComponent<UnityEngine.Transform>();
        // Three platform cases set mobileDevice, which gates the video-ad prefab, and
        // extraLifeShown. Android builds whose AndroidMode preference holds the one listed value,
        // and all non-mobile builds, start with the ad offer already used. Other Android and
        // iPhone builds allow it once.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android && UnityEngine.PlayerPrefs.GetString("AndroidMode", "Google") == "Amazon")
        {
            mobileDevice = true;
            extraLifeShown = true;
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            mobileDevice = true;
            extraLifeShown = false;
        }
        else
        {
            mobileDevice = false;
            extraLifeShown = true;
        }
        cam_Script = ((MainCamera_MyScript)(camera_Obj.GetComponent("MainCamera_MyScript")));
        UnityEngine.GameObject fadeObject = UnityEngine.GameObject.FindGameObjectWithTag("FadeObject");
        fadeObject_script = ((FadingCanvasScript)(fadeObject.GetComponent(typeof(FadingCanvasScript).Name)));
        fadeObject_script.fadeInCanvas();
        controlMode = UnityEngine.PlayerPrefs.GetString("ControlType", "TILT");
        accelrationType = UnityEngine.PlayerPrefs.GetString("AccelerationType", "Manual");

        anim = ((UnityEngine.Animator)(gameObject.GetComponent(typeof(UnityEngine.Animator))));
        // Must come after the transform lookups above, because in OneOnOne mode it spawns the
        // opponent relative to playerCar_Transform.position, which is read before the car is
        // placed at startingPosition below.
        setDoubleCashMultiplier();
        driveDirection = UnityEngine.PlayerPrefs.GetInt("DriveDirections", 2);
        carBody_startingPosition = carBody_Transform.localPosition.y;
        playerCar_Transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 0);
        // Every run starts from this fixed point with no rotation; setNewTimeTrialPosition reuses
        // its y, and its x when the car is outside the lane limits.
        startingPosition = new UnityEngine.Vector3(52.98f, -1.33f, -5.357143f);
        playerCar_Transform.position = startingPosition;
        // The bonus-cash label is looked up only in daily-bonus runs; elsewhere speedCash_GO stays
        // null and hideBonusText and showBonusText do nothing.
        if (UnityEngine.PlayerPrefs.GetInt("DailyBonus", 0) == 1)
        {
            speedCash_text = UnityEngine.GameObject.FindGameObjectWithTag("SpeedCashText").GetComponent<UnityEngine.UI.Text>();
            speedCash_GO = UnityEngine.GameObject.FindGameObjectWithTag("SpeedCash_GO");
            bonusMode = true;
        }
        // Only in two-way mode are the opposite-lane timer objects and the side preference loaded;
        // FixedUpdate checks the same value before using them.
        if (driveDirection == 2)
        {
            oppositeTime_GO = UnityEngine.GameObject.FindGameObjectWithTag("OppositeDirectionTime_GO");
            oppositeTime_Text = UnityEngine.GameObject.FindGameObjectWithTag("OppositeDirectionTime").GetComponent<UnityEngine.UI.Text>();
            OppoTraffic = UnityEngine.PlayerPrefs.GetString("OppositeTraffic", "LeftSide");
        }
        if (gameMode == "PoliceChase")
            createCopLights();
        // If no Player-tagged object exists yet, waits half a second and looks once more.
        UnityEngine.GameObject player_obj = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        if (player_obj == null)
        {
            yield return new UnityEngine.WaitForSeconds(0.5f);
            player_obj = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        }
        playercar_Script = ((PlayerCar_MyScript)(player_obj.GetComponent(typeof(PlayerCar_MyScript).Name)));
        // The normal scoreboard is looked up only outside Challenge, PoliceChase and OneOnOne, so
        // mainScoreBoard_Script stays null in those three modes.
        if ((gameMode != "Challenge") && (gameMode != "PoliceChase") && (gameMode != "OneOnOne"))
        {
            scoreboard_GO = UnityEngine.GameObject.FindGameObjectWithTag("ScoreBoard_GO");
            UnityEngine.GameObject scoreboardText_GO = UnityEngine.GameObject.FindGameObjectWithTag("ScoreBoard");
            mainScoreBoard_Script = ((MainScoreBoard_MyScript)(scoreboardText_GO.GetComponent(typeof(MainScoreBoard_MyScript).Name)));
        }
        // These build the visuals from selectedCar and the preferences, then the hide calls start
        // every overlay hidden; each hide checks its object for null, so modes that never looked
        // an object up skip it.
        checkAndAddHeadLights();
        setCarWheels();
        setNumberPlate();
        hideScoreText();
        hideOppositeTimeText();
        hideBonusText();
    }
    /// <summary>
    /// Besides choosing the cash multiplier, this sets up OneOnOne races: it grabs the two progress
    /// bar images, spawns or finds the opponent, and builds the bar colours.
    /// </summary>
    public virtual void setDoubleCashMultiplier()
    {
        if (UnityEngine.PlayerPrefs.GetString("DoubleCash", "false") == "false")
            doubleCashMutiplier = 1;
        else
            doubleCashMutiplier = 2;
        if (gameMode == "OneOnOne")
        {
            opponentBar = UnityEngine.GameObject.FindGameObjectWithTag("OpponentBar").GetComponent<UnityEngine.UI.Image>();
            playerBar = UnityEngine.GameObject.FindGameObjectWithTag("PlayerBar").GetComponent<UnityEngine.UI.Image>();
            createOpponentCar();
            setColor();
        }
    }
    /// <summary>
    /// Called from Awake; in online games it switches on the NetworkView and the
    /// UpdateMultiplayerPosition behaviour on this object.
    /// </summary>
    public virtual void checkAndEnableNetworkObjects()
    {
        if (UnityEngine.PlayerPrefs.GetString("GameType", "Offline") == "Online")
        {
            (gameObject.GetComponent<UnityEngine.NetworkView>()).enabled = true;
            ((UnityEngine.Behaviour)(gameObject.GetComponent("UpdateMultiplayerPosition"))).enabled = true;
        }
    }
    /// <summary>
    /// Builds a red and a green of equal partial transparency into red_color and green_color.
    /// </summary>
    public virtual void setColor()
    {
        UnityEngine.Color tempcolor = new UnityEngine.Color();
        tempcolor.r = 1;
        tempcolor.g = 0;
        tempcolor.b = 0;
        tempcolor.a = 0.49019608f;
        red_color = tempcolor;
        tempcolor.r = 0.07450981f;
        tempcolor.g = 1;
        tempcolor.b = 0;
        tempcolor.a = 0.49019608f;
        green_color = tempcolor;
    }
    private UnityEngine.UI.Image opponentBar;
    private UnityEngine.UI.Image playerBar;
    /// <summary>
    /// Online, the opponent already exists in the scene and is found by tag together with its two
    /// status objects, and 5000 is subtracted from the stored TotalCoins each time this runs.
    /// </summary>
    public virtual void createOpponentCar()
    {
        if (UnityEngine.PlayerPrefs.GetString("GameType", "Offline") == "Online")
        {
            int tempcoins = UnityEngine.PlayerPrefs.GetInt("TotalCoins", 0);
            tempcoins -= 5000;
            UnityEngine.PlayerPrefs.SetInt("TotalCoins", tempcoins);
            opponentCar_Obj = UnityEngine.GameObject.FindGameObjectWithTag("OpponentCar");
            opponentAlive_GO = UnityEngine.GameObject.FindGameObjectWithTag("OpponentAlive");
            playerCanWin_GO = UnityEngine.GameObject.FindGameObjectWithTag("PlayerCanWin");
        }
        else
        {
            // Offline, a random opponent prefab spawns 4 units to the +x side of the player;
            // Random.Range with ints excludes its upper bound, so the index runs from 1 to 19. The
            // opponent gets a top speed 5 below the player's and the same torque.
            UnityEngine.Vector3 opponentStarting_Pos = playerCar_Transform.position;
            opponentStarting_Pos.x = (opponentStarting_Pos.x) + 4;
            opponentCar_Obj = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(opponentCarsPrefabs[UnityEngine.Random.Range(1, 20)], opponentStarting_Pos, UnityEngine.Quaternion.identity)));
            OpponentCar_MyScript opponentCar_Script = ((OpponentCar_MyScript)(opponentCar_Obj.GetComponent(typeof(OpponentCar_MyScript).Name)));
            opponentCar_Script.topSpeed = topSpeed - 5;
            opponentCar_Script.maxActualTorque = maxTorque;
        }

        // Shared by both branches; the distance overlay starts hidden by scale.
        opponentCarDistance_GO = UnityEngine.GameObject.FindGameObjectWithTag("OpponentDistance_GO");
        hideOpponentCarDistanceText();
    }

    /// <summary>
    /// Parents a light rig to the body at unit scale; the two bikes use the bike rig, the vintage
    /// one with its own offset, and every other name takes its offset from getCopLightsPosition.
    /// </summary>
    public virtual void createCopLights()
    {
        if (selectedCar == "Sports_Bike")
        {
            UnityEngine.GameObject bikelightsgame_object = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(coplights_bike, new UnityEngine.Vector3(playerCar_Transform.position.x, playerCar_Transform.position.y, playerCar_Transform.position.z), UnityEngine.Quaternion.identity)));
            bikelightsgame_object.transform.SetParent(carBody_Transform);
            bikelightsgame_object.transform.localScale = UnityEngine.Vector3.one;
            // The spawn position above is overwritten here, so only this local offset decides
            // where the rig sits.
            bikelightsgame_object.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
        }
        else if (selectedCar == "Vintage_Bike")
        {
            UnityEngine.GameObject bikelightsgame_object = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(coplights_bike, new UnityEngine.Vector3(playerCar_Transform.position.x, playerCar_Transform.position.y, playerCar_Transform.position.z), UnityEngine.Quaternion.identity)));
            bikelightsgame_object.transform.SetParent(carBody_Transform);
            bikelightsgame_object.transform.localScale = UnityEngine.Vector3.one;
            bikelightsgame_object.transform.localPosition = new UnityEngine.Vector3(-0.021f, -0.183f, -0.437f);
        }
        else
        {
            UnityEngine.GameObject copLightsGame_object = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(coplights, new UnityEngine.Vector3(playerCar_Transform.position.x, playerCar_Transform.position.y, playerCar_Transform.position.z), UnityEngine.Quaternion.identity)));
            copLightsGame_object.transform.SetParent(carBody_Transform);
            copLightsGame_object.transform.localScale = UnityEngine.Vector3.one;
            copLightsGame_object.transform.localPosition = getCopLightsPosition(selectedCar);
        }
    }
    public virtual void setNumberPlate()
    {
        // Reads the plate stored under "<selectedCar>_number", falling back to a fixed default,
        // and for three listed vehicles breaks it over two lines.
        string numberPlate = UnityEngine.PlayerPrefs.GetString(RuntimeServices.op_Addition(selectedCar, "_number"), "AP 29 BB 1144");
        if ((selectedCar == "Buick_GNX") || (selectedCar == "Chevrolet_Camaro_ZLR") || (selectedCar == "Koenigsegg_Agera"))
            numberPlate = getNumberAfterSplit(numberPlate);
        rearNumberPlate.text = numberPlate;

    }
    /// <summary>
    /// Splits after the sixth character: the 8-character input "ABCDEFGH" becomes "ABCDEF", a
    /// newline, then "GH"; inputs of 6 or fewer characters come back unchanged.
    /// </summary>
    public virtual string getNumberAfterSplit(string num)
    {
        if (num.Length > 6)
        {
            int rest_length = num.Length - 6;
            string timarraynum = num.Substring(0, 6);
            string restarraynum = num.Substring(6, rest_length);
            num = RuntimeServices.op_Addition(RuntimeServices.op_Addition(timarraynum, "\n"), restarraynum);
        }
        return num;
    }
    /// <summary>
    /// Adds headlights for any atmosphere other than Day, Desert or Rain; bikes get the rig turned
    /// 180 degrees about Y.
    /// </summary>
    public virtual void checkAndAddHeadLights()
    {
        atmosphereName = UnityEngine.PlayerPrefs.GetString("Atmosphere", "Day");
        if ((atmosphereName != "Day") && (atmosphereName != "Desert") && (atmosphereName != "Rain"))
        {
            UnityEngine.GameObject lightsgame_object = null;
            if ((selectedCar == "Vintage_Bike") || (selectedCar == "Sports_Bike"))
                lightsgame_object = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(headlights, new UnityEngine.Vector3(playerCar_Transform.position.x, playerCar_Transform.position.y, playerCar_Transform.position.z), UnityEngine.Quaternion.Euler(0, 180, 0))));
            else
                lightsgame_object = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(headlights, new UnityEngine.Vector3(playerCar_Transform.position.x, playerCar_Transform.position.y, playerCar_Transform.position.z), UnityEngine.Quaternion.identity)));
            lightsgame_object.transform.SetParent(carBody_Transform);
            lightsgame_object.transform.localScale = UnityEngine.Vector3.one;
            // After parenting, the light's world y is set to the car's own local y scale and its
            // world z is moved back by the car's local z scale; with unit scale that means y = 1
            // and one unit behind the spawn point.
            float tempY = (gameObject.transform.localScale.y) * 1;
            UnityEngine.Vector3 tempPos = lightsgame_object.transform.position;
            tempPos.y = tempY;
            lightsgame_object.transform.position = tempPos;
            float tempZ = lightsgame_object.transform.position.z - gameObject.transform.localScale.z;
            tempPos = lightsgame_object.transform.position;
            tempPos.z = tempZ;
            lightsgame_object.transform.position = tempPos;
            // The ground shadow is turned off whenever headlights are added.
            car_shadow.SetActive(false);
        }
    }
    /// <summary>
    /// Finds the first gear threshold above currentSpeed and maps speed within that band to a
    /// 0-to-1 pitch offset. With topSpeed 200 the thresholds are 40, 80, 120, 160, 215; at speed 90
    /// the loop stops at index 2, so the band is 80 to 120 and enginePitch is (90-80)/40 = 0.25,
    /// which playEngineSound turns into a pitch of 1.25.
    /// </summary>
    public virtual void updateCarGear()
    {
        int gear = 0;
        while (gear < gearRatio.Length && gearRatio[gear] <= currentSpeed)
            gear++;
        // The first gear's band starts at zero speed.
        if (gear == 0)
            gearMinValue = 0;
        else
            gearMinValue = gearRatio[gear - 1];
        gearMaxValue = gearRatio[gear];
        enginePitch = (currentSpeed - gearMinValue) / (gearMaxValue - gearMinValue);
    }
    /// <summary>
    /// Adds the step's time to oppositeDistanceTime while the car is on the opposite-traffic side
    /// of x 53: LeftSide counts x below it and RightSide counts x above it.
    /// </summary>
    public virtual void checkOppositeDirection()
    {
        if ((OppoTraffic == "LeftSide") && (playerCar_Transform.position.x < OPPOSITEDIRECTION_MAX))
        {
            calculateOppositeDistanceTime();
            return;
        }
        if ((OppoTraffic == "RightSide") && (playerCar_Transform.position.x > OPPOSITEDIRECTION_MAX))
            calculateOppositeDistanceTime();
    }
    /// <summary>
    /// Shows the opposite-lane time to one decimal and adds the ▲ marker only while the car is in
    /// the opposite lane; 12.345 seconds reads "12.3▲" there and "12.3" elsewhere.
    /// </summary>
    public virtual void updateOppositeDirectionText()
    {
        if ((OppoTraffic == "LeftSide") && (playerCar_Transform.position.x < OPPOSITEDIRECTION_MAX))
        {
            oppositeTime_Text.text = oppositeDistanceTime.ToString("F1") + "▲";
            return;
        }
        if ((OppoTraffic == "RightSide") && (playerCar_Transform.position.x > OPPOSITEDIRECTION_MAX))
        {
            oppositeTime_Text.text = oppositeDistanceTime.ToString("F1") + "▲";
            return;
        }
        oppositeTime_Text.text = oppositeDistanceTime.ToString("F1");
    }
    /// <summary>
    /// Per frame, while neither paused nor dead, refreshes the engine pitch band and adds to
    /// highSpeedTime whenever speed is within 3 of topSpeed (at topSpeed 200, from 197 up);
    /// FixedUpdate passes highspeedReached on to the scoreboard.
    /// </summary>
    public virtual void Update()
    {
        if (playercar_Script == null)
            return;
        if (!playercar_Script.gamePaused && !death)
        {
            updateCarGear();
            if (currentSpeed >= (topSpeed - 3))
            {
                highspeedReached = true;
                highSpeedTime += UnityEngine.Time.deltaTime;
            }
            else
                highspeedReached = false;
        }
    }
    /// <summary>
    /// Physics-step driver with three exclusive states: dead (clear skid flags and hide overlays),
    /// time trial just ended (turn it into a death and start the game-over coroutine once, since
    /// death is set first), or live driving.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (playercar_Script == null)
            return;
        // Copied from the player script every step, so a gamePaused written elsewhere in this
        // class lasts only until the next step.
        gamePaused = playercar_Script.gamePaused;
        if (death)
        {
            leftTurnSkid = false;
            rightTurnSkid = false;
            hideBonusText();
            hideOppositeTimeText();

        }
        else if (timeTrailEnded)
        {
            death = true;
            playercar_Script.playerdeath = true;
            cam_Script.playerDeath = true;
            stopCar();
            StartCoroutine(showGameOverScreen());
        }
        else
        {
            if (!playercar_Script.gamePaused)
            {
                // The timer counts at any speed, but its label refreshes only above speed 30 and
                // only in modes with the normal scoreboard.
                if (driveDirection == 2)
                {
                    checkOppositeDirection();
                    if ((gameMode != "Challenge") && (gameMode != "PoliceChase") && (gameMode != "OneOnOne"))
                    {
                        if ((driveDirection == 2) && (currentSpeed > 30))
                            updateOppositeDirectionText();
                    }
                }
                float tempX;
                UnityEngine.Vector3 tempPos;
                // Hard lane limits: past x 47.61 the car jumps to 47.69, and past 58.43 it jumps
                // to 58.35; only the position's x changes, so velocity is kept.
                if ((transform.position.x) < 47.61f)
                {
                    tempX = leftBoundAxis;
                    tempPos = transform.position;
                    tempPos.x = tempX;
                    transform.position = tempPos;
                }
                else if ((transform.position.x) > 58.43f)
                {
                    tempX = rightBoundAxis;
                    tempPos = transform.position;
                    tempPos.x = tempX;
                    transform.position = tempPos;
                }

                // Scoring uses currentSpeed from the previous step, since the new value is
                // computed at the end of this block. Daily-bonus runs earn cash and score,
                // OneOnOne updates the race bars instead, and other modes except Challenge and
                // PoliceChase score normally.
                if (bonusMode)
                {
                    calculateBonusCash();
                    mainScoreBoard_Script.AddNormalScore(currentSpeed, highspeedReached, scoreMultiplier);
                }
                else if (gameMode == "OneOnOne")
                    updateOpponentCarDistanceText();
                else if ((gameMode != "Challenge") && (gameMode != "PoliceChase"))
                    mainScoreBoard_Script.AddNormalScore(currentSpeed, highspeedReached, scoreMultiplier);
                // distance grows by 2.2 × speed × deltaTime / 3600 per step; at speed 100 for one
                // second that adds about 0.061.
                if (gameMode != "PoliceChase")
                    calculateDistance();
                // Starts a reset if the car has left the wider x range 45.3 to 60.66 or dropped
                // below y -1.69; the reset's own guard stops repeated starts from stacking.
                checkCarPositionForReset();
                // Holding the brake in scoreboard modes resets the overtake combo, passing the
                // current speed.
                if (brakeApplied && gameMode != "Challenge" && gameMode != "PoliceChase" && gameMode != "OneOnOne")
                    mainScoreBoard_Script.resetOvertakeCombo((int)currentSpeed);
                // A velocity magnitude of 20 gives 44; speed_factor is then the share of topSpeed,
                // for example 44/200 = 0.22.
                currentSpeed = playerCar_RigidBody.velocity.magnitude * 2.2f;
                currentSpeed = UnityEngine.Mathf.Round(currentSpeed);
                speed_factor = currentSpeed / topSpeed;
                playEngineSound();
            }

        }
    }
    /// <summary>
    /// Ends a one-on-one race: hides the bars, marks player and camera as dead, freezes the
    /// rigidbody, and after 1.5 s shows the result for the given leading flag.
    /// </summary>
    public virtual void setOneOnOneEnded(bool leading)
    {
        hideOpponentCarDistanceText();
        death = true;
        playercar_Script.playerdeath = true;
        cam_Script.playerDeath = true;
        stopCar();
        StartCoroutine(showOneOnOneScreen(leading));
    }
    /// <summary>
    /// Drives the two fill bars. The distance between the cars is doubled, truncated to an int,
    /// capped at 501 and divided by 501 as a float, and only the car further ahead in z gets a
    /// filled bar. 125 units apart gives 250 and a fill of about 0.5; 250 units gives 500, which
    /// ends the race.
    /// </summary>
    public virtual void updateOpponentCarDistanceText()
    {
        if (opponentCar_Obj != null)
        {
            int distance = ((int)((UnityEngine.Vector3.Distance(playerCar_Transform.position, opponentCar_Obj.gameObject.transform.position)) * 2));
            bool leading = false;
            distance = ((int)(UnityEngine.Mathf.Clamp((float)distance, (float)-MAXDISTANCE, (float)MAXDISTANCE)));
            fillFactor = (distance / MAXDISTANCE);
            if (playerCar_Transform.position.z > opponentCar_Obj.gameObject.transform.position.z)
            {
                leading = true;
                playerBar.fillAmount = fillFactor;
                opponentBar.fillAmount = 0.0f;
            }
            else
            {
                leading = false;
                playerBar.fillAmount = 0.0f;
                opponentBar.fillAmount = fillFactor;
            }
            // Check Online or Offline
            if (gameType == "Online")
            {
                // Online, tagged objects decide first: an inactive PlayerCanWin ends the race as a
                // loss, an inactive OpponentAlive ends it as a win, and only otherwise does the
                // 500 gap decide.
                if (!playerCanWin_GO.activeInHierarchy)
                {
                    checkAndDisablePlayerAliveGameObject();
                    setOneOnOneEnded(false);
                    playercar_Script.createCameraAndShareGameObject();
                }
                else if (!opponentAlive_GO.activeInHierarchy)
                {
                    checkAndDisablePlayerAliveGameObject();
                    setOneOnOneEnded(true);
                    playercar_Script.createCameraAndShareGameObject();
                }
                else
                {
                    // Reaching 500, that is 250 world units apart, ends the race in favour of
                    // whichever car leads in z.
                    if (distance >= 500)
                    {
                        setOneOnOneEnded(leading);
                        setOpponentCanWinFalse();
                        checkAndDisablePlayerAliveGameObject();
                    }
                }
            }
            else
            {
                // Offline, only the gap can end the race; the two online-only helpers called after
                // it do nothing here.
                if (distance >= 500)
                {
                    setOneOnOneEnded(leading);
                    setOpponentCanWinFalse();
                    checkAndDisablePlayerAliveGameObject();
                }
            }
        }
    }
    public virtual void checkCarPositionForReset()
    {
        // The empty branch is the in-bounds case; anything else starts resetCarPosition.
        if ((playerCar_Transform.position.x >= 45.3f) && (playerCar_Transform.position.x <= 60.66f) && (playerCar_Transform.position.y >= -1.69f) && (currentSpeed >= -2))
        {
        }
        else
            StartCoroutine(resetCarPosition());
    }
    /// <summary>
    /// Pitch runs from 1 at the bottom of a gear band toward 2 at its top, using enginePitch from
    /// updateCarGear.
    /// </summary>
    public virtual void playEngineSound()
    {
        if (engineSound != null)
            engineSound.pitch = 1 + enginePitch;
    }
    /// <summary>
    /// Adds the looping engine source only when sound is enabled and none exists yet. Otherwise it
    /// records gameSound 0 and destroys any existing source, so with sound on, a call made while a
    /// source exists removes it.
    /// </summary>
    public virtual void checkAndCreateGameSound()
    {
        if ((UnityEngine.PlayerPrefs.GetInt("GameSound", 1) == 1) && (engineSound == null))
        {
            gameSound = 1;
            // The engine source lives on the camera object, not on the car.
            engineSound = ((UnityEngine.AudioSource)(camera_Obj.gameObject.AddComponent(typeof(UnityEngine.AudioSource))));
            engineSound.clip = engineSound_Clip;
            engineSound.Play();
            engineSound.loop = true;
            engineSound.volume = 0.45f;
        }
        else
        {
            gameSound = 0;
            if (engineSound != null)
                UnityEngine.MonoBehaviour.Destroy(engineSound);
        }
    }
    /// <summary>
    /// For bikes only tempBody_GO is toggled, off here; for cars the temporary and main bodies
    /// swap.
    /// </summary>
    public virtual void showTempBody()
    {
        if ((selectedCar == "Vintage_Bike") || (selectedCar == "Sports_Bike"))
            tempBody_GO.SetActive(false);
        else
        {
            tempBody_GO.SetActive(true);
            mainBody_GO.SetActive(false);
        }
    }
    /// <summary>
    /// Reverse of showTempBody: bikes turn tempBody_GO back on, and cars show mainBody_GO and hide
    /// tempBody_GO.
    /// </summary>
    public virtual void showMainBody()
    {
        if ((selectedCar == "Vintage_Bike") || (selectedCar == "Sports_Bike"))
            tempBody_GO.SetActive(true);
        else
        {
            tempBody_GO.SetActive(false);
            mainBody_GO.SetActive(true);
        }
    }
    public virtual void hideBonusText()
    {
        // These toggles check for null because each object is looked up only in some modes.
        if (speedCash_GO != null)
            speedCash_GO.SetActive(false);
    }
    public virtual void showBonusText()
    {
        if (speedCash_GO != null)
            speedCash_GO.SetActive(true);
    }
    public virtual void hideOppositeTimeText()
    {
        if (oppositeTime_GO != null)
            oppositeTime_GO.SetActive(false);
    }
    public virtual void showOppositeTimeText()
    {
        if (oppositeTime_GO != null)
            oppositeTime_GO.SetActive(true);
    }
    public virtual void hideOpponentCarDistanceText()
    {
        // Hides by zero scale rather than deactivating, so the object stays active and can still
        // be found by tag.
        if (opponentCarDistance_GO != null)
            opponentCarDistance_GO.transform.localScale = UnityEngine.Vector3.zero;
    }
    public virtual void showOpponentCarDistanceText()
    {
        if (opponentCarDistance_GO != null)
            opponentCarDistance_GO.transform.localScale = UnityEngine.Vector3.one;
    }
    public virtual void hideScoreText()
    {
        if (scoreboard_GO != null)
            scoreboard_GO.transform.localScale = UnityEngine.Vector3.zero;
    }
    public virtual void showScoreText()
    {
        if (scoreboard_GO != null)
            scoreboard_GO.transform.localScale = UnityEngine.Vector3.one;
    }
    /// <summary>
    /// Converts the upgrade levels from CarUpgradeLevel_SetandGet into tuning: torque is
    /// acceleration / 3.5, handling is × 1.4, steering angle × 2, brake / 12, and top handling ×
    /// 1.9 truncated.
    /// </summary>
    public virtual void setCarPropertiesFromPreference()
    {
        CarUpgradeLevel_SetandGet getCarPropertyLevel = null;
        UnityEngine.GameObject setterAndGetter_GO = UnityEngine.GameObject.FindGameObjectWithTag("SetterAndGetter");
        getCarPropertyLevel = ((CarUpgradeLevel_SetandGet)(setterAndGetter_GO.GetComponent("CarUpgradeLevel_SetandGet")));
        maxTorque = ((float)(getCarPropertyLevel.getAcceleration(selectedCar) / 3.5f));
        topSpeed = getCarPropertyLevel.getSpeed(selectedCar);
        handlingFactor = (getCarPropertyLevel.getHandling(selectedCar) * 1.4f);
        maxSteeringAngle = (getCarPropertyLevel.getSteeringAngle(selectedCar) * 2);
        brakeFactor = (getCarPropertyLevel.getBrake(selectedCar) / 12);
        MAXOVERTAKE_SCORE = getCarPropertyLevel.getMaxOvertakeScore(selectedCar);
        // Gear thresholds are even fifths of topSpeed with 15 added to the last: topSpeed 200
        // gives 40, 80, 120, 160, 215, so top gear ends above topSpeed.
        float gearFactor = (topSpeed / 5);
        for (int a = 0; a < (((System.Array)gearRatio).Length); a++)
        {
            if (a == 4)
                gearRatio[a] = ((int)((((a + 1) * gearFactor) + 15)));
            else
                gearRatio[a] = ((int)(((a + 1) * gearFactor)));
        }
        topHandling = ((int)((((float)getCarPropertyLevel.getTopHandling(selectedCar)) * 1.9f)));
    }
    public virtual void calculateDistance()
    {
        distance += ((((float)2.2) * currentSpeed * UnityEngine.Time.deltaTime) / 3600);
    }
    public virtual void calculateOppositeDistanceTime()
    {
        oppositeDistanceTime += UnityEngine.Time.deltaTime;
    }
    public virtual void calculateBonusCash()
    {
        // Accrues a quarter of speed per second, doubled by the multiplier, and shows it rounded;
        // at speed 100 with double cash, a 0.02 s step adds 1. FixedUpdate calls this only when
        // bonusMode is set, the same case in which Start found speedCash_text.
        bonusCash += (doubleCashMutiplier * currentSpeed * UnityEngine.Time.deltaTime * 0.25f);
        speedCash_text.text = RuntimeServices.op_Addition(string.Empty, UnityEngine.Mathf.RoundToInt(bonusCash));
    }
    public virtual void testingControls()
    {
    }
    /// <summary>
    /// A new one-shot source is added on each explosion and removed when its clip ends.
    /// </summary>
    public virtual void playExplosionSound()
    {
        // Plays only when the GameSound preference is 1.
        if (UnityEngine.PlayerPrefs.GetInt("GameSound", 1) == 1)
        {
            UnityEngine.AudioSource explosionSound = ((UnityEngine.AudioSource)(gameObject.AddComponent(typeof(UnityEngine.AudioSource))));
            explosionSound.clip = explosionsound;
            explosionSound.volume = 0.9f;
            explosionSound.loop = false;
            explosionSound.Play();
            UnityEngine.MonoBehaviour.Destroy(explosionSound, explosionsound.length);
        }
    }
    public virtual void playExplosionAnimation(UnityEngine.Vector3 pos)
    {
        var exp = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(explosionanim, pos, UnityEngine.Quaternion.identity)));
        // The explosion effect is removed after 3 seconds.
        UnityEngine.MonoBehaviour.Destroy(exp, 3);
    }
    public virtual void playCapturedAnimation(UnityEngine.Vector3 pos)
    {
        // The capture effect appears half a unit above and 5 units ahead in z of the given point
        // and is removed after 3 seconds.
        var exp = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(capturedanim, new UnityEngine.Vector3(pos.x, pos.y + 0.5f, pos.z + 5), UnityEngine.Quaternion.identity)));
        UnityEngine.MonoBehaviour.Destroy(exp, 3);
    }
    /// <summary>
    /// Destroys the engine source and sets gamePaused, which FixedUpdate overwrites from the player
    /// script on the next step.
    /// </summary>
    public virtual void destroyGameSound()
    {
        UnityEngine.MonoBehaviour.Destroy(engineSound);
        gamePaused = true;
    }
    /// <summary>
    /// Scheduled from OnTriggerEnter through Invoke by name, so renaming it stops the multiplier
    /// from ever resetting.
    /// </summary>
    public virtual void resetScoreMultiplier()
    {
        scoreMultiplier = 1;
        playercar_Script.hideMultiplierImage();
    }
    public virtual void addPowerUpBlastScore()
    {
        mainScoreBoard_Script.addPowerUpBlastScore();
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider collider)
    {
        // A multiplier pickup counts even after death. Each pickup schedules its own reset 5 s
        // later, so a pickup during an active window ends when the earlier pending reset fires.
        if ((collider.tag == "PowerUp_Multiplier"))
        {
            scoreMultiplier = 5;
            playercar_Script.showMultiplierImage();
            Invoke("resetScoreMultiplier", 5.0f);
        }
        if (!death)
        {
            // In PoliceChase, touching a TheifCar-tagged object plays the capture effect,
            // deactivates the object and reports the new count to the player script.
            if ((gameMode == "PoliceChase") && (((UnityEngine.Component)collider).gameObject.tag == "TheifCar"))
            {
                playCapturedAnimation(((UnityEngine.Component)collider).gameObject.transform.position);
                ((UnityEngine.Component)collider).gameObject.SetActive(false);
                policeCar_Killed += 1;
                playercar_Script.updatePoliceKilledCount(policeCar_Killed);
                return;
            }
        }
    }
    /// <summary>
    /// Any hit on a Traffic object while alive and unshielded stops the car, freezes both
    /// rigidbodies, and plays the sound and an explosion at the first contact point. Above speed
    /// 60, Endless and OneOnOne end the run, while Challenge and PoliceChase lose time and hide the
    /// traffic car. Every other case, including every crash at 60 or below, only resets the car's
    /// position.
    /// </summary>
    public virtual void OnCollisionEnter(UnityEngine.Collision theCollision)
    {
        if (!death)
        {
            if ((theCollision.gameObject.tag == "Traffic"))
            {
                if (!playercar_Script.sheildActivated)
                {
                    playerCar_RigidBody.velocity = UnityEngine.Vector3.zero;
                    playerCar_RigidBody.isKinematic = true;
                    theCollision.gameObject.GetComponent<UnityEngine.Rigidbody>().isKinematic = true;
                    playExplosionSound();
                    if (((System.Array)theCollision.contacts).Length > 0)
                        playExplosionAnimation(theCollision.contacts[0].point);
                    if ((currentSpeed > 60))
                    {
                        if ((gameMode == "Endless") || (gameMode == "OneOnOne"))
                        {
                            if ((theCollision.transform != playerCar_Transform) && (((UnityEngine.Collision)theCollision).contacts.Length != 0))
                            {
                                death = true;
                                playercar_Script.playerdeath = true;
                                cam_Script.playerDeath = true;
                                stopCar();
                                StartCoroutine(showGameOverScreen());
                                return;
                            }
                        }
                        if ((currentSpeed > 60))
                        {
                            if ((gameMode == "Challenge") || (gameMode == "PoliceChase"))
                            {
                                playercar_Script.decreaseTimeCount();
                                // Runs alongside the reset: 1.5 s later the traffic car is moved
                                // to the origin and deactivated.
                                StartCoroutine(hideTrafficCar(theCollision.gameObject));
                                StartCoroutine(resetCarPosition());
                                return;
                            }
                        }
                    }
                    // The reset fades the screen, clears the isKinematic set above and moves the
                    // car ahead of the camera.
                    StartCoroutine(resetCarPosition());
                }
            }
        }
    }
    public virtual System.Collections.IEnumerator hideTrafficCar(UnityEngine.GameObject trafficCar)
    {
        yield return new UnityEngine.WaitForSeconds(1.5f);
        trafficCar.gameObject.transform.position = UnityEngine.Vector3.zero;
        trafficCar.gameObject.SetActive(false);
    }
    /// <summary>
    /// Revives after death: clears the death flags, unfreezes physics, resets the combo and camera,
    /// restores the scoreboard and music, and ends with pauseButtonClicked on the player script.
    /// </summary>
    public virtual void resetGame()
    {
        death = false;
        playercar_Script.playerdeath = false;
        cam_Script.playerDeath = false;
        GetComponent<UnityEngine.Rigidbody>().isKinematic = false;
        resetOverTakeCombo();
        cam_Script.stopCamera = false;
        playercar_Script.showScoreBoard();
        playercar_Script.checkAndCreateGameMusic();
        playercar_Script.checkAndCreateMenuMusic();
        playercar_Script.pauseButtonClicked();
    }
    /// <summary>
    /// Fades out, waits 0.25 s, unfreezes physics, fades in and places the car ahead of the camera.
    /// timeTrailDeath, also copied to the camera, makes any call during the wait return at once.
    /// Scoreboard modes also reset the overtake combo.
    /// </summary>
    public virtual System.Collections.IEnumerator resetCarPosition()
    {
        if (!timeTrailDeath)
        {
            timeTrailDeath = true;
            cam_Script.timeTrialDeath = true;
            fadeObject_script.fadeOutCanvas();
            yield return new UnityEngine.WaitForSeconds(0.25f);
            playerCar_RigidBody.isKinematic = false;
            fadeObject_script.fadeInCanvas();
            setNewTimeTrialPosition();
            timeTrailDeath = false;
            cam_Script.timeTrialDeath = false;
            if ((gameMode != "Challenge") && (gameMode != "PoliceChase") && (gameMode != "OneOnOne"))
                resetOverTakeCombo();
        }
    }
    /// <summary>
    /// Takes y and the fallback x from startingPosition, and z from the camera's z plus 40, so the
    /// car reappears 40 units ahead of the camera. The current x is kept only if strictly between
    /// 47.69 and 58.35: x 55 stays, while x 60 becomes 52.98.
    /// </summary>
    public virtual void setNewTimeTrialPosition()
    {
        UnityEngine.Vector3 tempPos;
        tempPos = default(UnityEngine.Vector3);
        UnityEngine.Vector3 hitpoint_Pos = tempPos;
        hitpoint_Pos = startingPosition;
        hitpoint_Pos.z = camera_Obj.gameObject.transform.position.z + 40;
        if (playerCar_Transform.position.x > leftBoundAxis)
        {
            if (playerCar_Transform.position.x < rightBoundAxis)
            {
                hitpoint_Pos.x = playerCar_Transform.position.x;
            }
        }
        playerCar_Transform.position = hitpoint_Pos;
        cam_Script.stopCamera = false;
    }
    public virtual void resetOverTakeCombo()
    {
        // Resets the combo with the value 10, where the brake path in FixedUpdate passes the speed
        // instead.
        mainScoreBoard_Script.resetOvertakeCombo(10);
    }
    public virtual void releaseCar()
    {
        playerCar_RigidBody.isKinematic = false;
    }
    public virtual void stopCar()
    {
        playerCar_RigidBody.AddForce((UnityEngine.Vector3.forward * 0) * 0);
        // Making the rigidbody kinematic is what stops the car; releaseCar and the reset coroutine
        // undo it.
        playerCar_RigidBody.isKinematic = true;
    }
    public virtual System.Collections.IEnumerator showGameOverScreen()
    {
        // OneOnOne deaths end at once as a loss, without the delay.
        if (gameMode == "OneOnOne")
        {
            checkAndDisablePlayerAliveGameObject();
            setOneOnOneEnded(false);
            playercar_Script.createCameraAndShareGameObject();
            yield break;
        }
        // After 1.25 s, scoreboard, music and engine sound stop and the mode picks the screen: the
        // capture count for PoliceChase, the completion flag for Challenge, a one-time video-ad
        // offer for the first Endless death where allowed, and the normal game-over screen
        // otherwise.
        yield return new UnityEngine.WaitForSeconds(1.25f);
        playercar_Script.hideScoreBoard();
        playercar_Script.destroyGameMusic();
        destroyGameSound();
        if (gameMode == "PoliceChase")
            playercar_Script.showPoliceChase_GO(policeCar_Killed);
        else if (gameMode == "Challenge")
            playercar_Script.showChallenge_GO(challengeCompleted);
        else if ((!extraLifeShown) && (gameMode == "Endless"))
        {
            extraLifeShown = true;
            checkAndShowVideoAd();
            playercar_Script.hideControls();
        }
        else
            showGameOver_GO();
    }
    public virtual void showGameOver_GO()
    {
        // Passes a high-score key built as mode_direction_atmosphere_Highscore, for example
        // "Endless_2_Day_Highscore" with the default preferences.
        playercar_Script.showGameOver_GO(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameMode, "_"), driveDirection), "_"), atmosphereName), "_Highscore"));
    }
    /// <summary>
    /// Online only: deactivates the scene object tagged OpponentCanWin, which must still be active
    /// for the tag lookup to find it.
    /// </summary>
    public virtual void setOpponentCanWinFalse()
    {
        if (gameType == "Online")
        {
            UnityEngine.GameObject opponentCanWin_GO = UnityEngine.GameObject.FindGameObjectWithTag("OpponentCanWin");
            opponentCanWin_GO.SetActive(false);
        }
    }
    /// <summary>
    /// Online only: deactivates the object tagged PlayerAlive, which must still be active for the
    /// tag lookup to find it.
    /// </summary>
    public virtual void checkAndDisablePlayerAliveGameObject()
    {
        if (gameType == "Online")
        {
            UnityEngine.GameObject playerAlive_GO = UnityEngine.GameObject.FindGameObjectWithTag("PlayerAlive");
            playerAlive_GO.SetActive(false);
        }
    }
    /// <summary>
    /// On mobile builds, picks the ad prefab by platform and, on Android, by the stored Paid or
    /// Free app-type preference, then stretches it across the canvas tagged Play_CanvasGO by
    /// zeroing its rect offsets.
    /// </summary>
    public virtual void checkAndShowVideoAd()
    {
        if (mobileDevice)
        {
            UnityEngine.GameObject unityAds = null;
            if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) && (UnityEngine.PlayerPrefs.GetString("GooglePlayAppType", "Free") == "Paid"))
                unityAds = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(unityAds_Android_Paid, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)));
            else if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) && (UnityEngine.PlayerPrefs.GetString("GooglePlayAppType", "Free") == "Free"))
                unityAds = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(unityAds_Android_Free, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)));
            else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
                unityAds = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(unityAds_IOS, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)));
            UnityEngine.GameObject play_CanvasGO = UnityEngine.GameObject.FindGameObjectWithTag("Play_CanvasGO");
            unityAds.transform.SetParent(play_CanvasGO.transform);
            unityAds.transform.localPosition = UnityEngine.Vector3.zero;
            unityAds.transform.localScale = UnityEngine.Vector3.one;
            unityAds.GetComponent<UnityEngine.RectTransform>().offsetMax = UnityEngine.Vector2.zero;
            unityAds.GetComponent<UnityEngine.RectTransform>().offsetMin = UnityEngine.Vector2.zero;
        }
    }
    public virtual System.Collections.IEnumerator showOneOnOneScreen(bool leading)
    {
        yield return new UnityEngine.WaitForSeconds(1.5f);
        destroyGameSound();
        // The result screen gets a vehicle number equal to getCarIndex plus one, so the first
        // vehicle is 1.
        int carnum = getCarIndex(selectedCar) + 1;
        playercar_Script.showOneOnOne_GO(leading, carnum);
    }
    /// <summary>
    /// For cars only, replaces the contents of the four wheel anchors in carTires, used by the
    /// variable names as front-left, front-right, rear-left and rear-right, with the wheel prefab
    /// chosen by the stored "&lt;car&gt;_wheel" index, defaulting to 0.
    /// </summary>
    public virtual void setCarWheels()
    {
        if ((selectedCar != "Vintage_Bike") && (selectedCar != "Sports_Bike"))
        {
            int wheel = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(selectedCar, "_wheel"), 0);
            float scaleFactor = scalefactor_Array[getCarIndex(selectedCar)];
            int fl_children = carTires[0].gameObject.transform.GetChildCount();
            // Children are destroyed from the last index down; Destroy takes effect at the end of
            // the frame, so the counts and indices stay valid during the loop.
            for (int a = fl_children - 1; a >= 0; a--)
            {
                UnityEngine.MonoBehaviour.Destroy(carTires[0].transform.GetChild(a).gameObject);
            }
            int fr_children = carTires[1].gameObject.transform.GetChildCount();
            for (int b = fr_children - 1; b >= 0; b--)
            {
                UnityEngine.MonoBehaviour.Destroy(carTires[1].transform.GetChild(b).gameObject);
            }
            int rl_children = carTires[2].gameObject.transform.GetChildCount();
            for (int c = rl_children - 1; c >= 0; c--)
            {
                UnityEngine.MonoBehaviour.Destroy(carTires[2].transform.GetChild(c).gameObject);
            }
            int rr_children = carTires[3].gameObject.transform.GetChildCount();
            for (int d = rr_children - 1; d >= 0; d--)
            {
                UnityEngine.MonoBehaviour.Destroy(carTires[3].transform.GetChild(d).gameObject);
            }
            UnityEngine.GameObject fl_tires = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(carTiersPrefabs[wheel], UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))));
            UnityEngine.GameObject fr_tires = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(carTiersPrefabs[wheel], UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))));
            UnityEngine.GameObject rl_tires = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(carTiersPrefabs[wheel], UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))));
            UnityEngine.GameObject rr_tires = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(carTiersPrefabs[wheel], UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))));
            fl_tires.transform.parent = carTires[0].transform;
            fr_tires.transform.parent = carTires[1].transform;
            rl_tires.transform.parent = carTires[2].transform;
            rr_tires.transform.parent = carTires[3].transform;

            fl_tires.transform.localPosition = UnityEngine.Vector3.zero;
            fr_tires.transform.localPosition = UnityEngine.Vector3.zero;
            rl_tires.transform.localPosition = UnityEngine.Vector3.zero;
            rr_tires.transform.localPosition = UnityEngine.Vector3.zero;

            // Each wheel gets the uniform scale from scalefactor_Array for this vehicle.
            fl_tires.transform.localScale = new UnityEngine.Vector3(scaleFactor, scaleFactor, scaleFactor);
            fr_tires.transform.localScale = new UnityEngine.Vector3(scaleFactor, scaleFactor, scaleFactor);
            rl_tires.transform.localScale = new UnityEngine.Vector3(scaleFactor, scaleFactor, scaleFactor);
            rr_tires.transform.localScale = new UnityEngine.Vector3(scaleFactor, scaleFactor, scaleFactor);
            // The right-hand wheels are turned 180 degrees about Y, so the same prefab is reused
            // on both sides.
            fr_tires.transform.localRotation = UnityEngine.Quaternion.Euler(0, 180, 0);
            rr_tires.transform.localRotation = UnityEngine.Quaternion.Euler(0, 180, 0);
        }
    }
    /// <summary>
    /// Maps a vehicle name to a slot from 0 to 31, used for scalefactor_Array and the result
    /// screen's vehicle number; any unknown name returns 0, the same as the first entry.
    /// </summary>
    public virtual int getCarIndex(string carname)
    {
        if (carname == "Dodge_Ram_SRT10")
            return 0;
        else if (carname == "Shelby_GT500KR_Pro_Touring")
            return 1;
        else if (carname == "Renault_ClioSport_V6")
            return 2;
        else if (carname == "Jeep_Wrangler_Rubicon")
            return 3;
        else if (carname == "Ceptre_ZZ650")
            return 4;
        else if (carname == "Fiat_500_Abarth")
            return 5;
        else if (carname == "Dodge_Ram_Offroad")
            return 6;
        else if (carname == "Cenzo_CR200")
            return 7;
        else if (carname == "Mitsubishi_Evolution")
            return 8;
        else if (carname == "Nissan_GTR")
            return 9;
        else if (carname == "Hummer_H1_Alpha")
            return 10;
        else if (carname == "VW_Golf")
            return 11;
        else if (carname == "Vintage_Bike")
            return 12;
        else if (carname == "Dodge_Charger")
            return 13;
        else if (carname == "BMW_Z4")
            return 14;
        else if (carname == "Chevrolet_Camaro_ZLR")
            return 15;
        else if (carname == "Chevrolet_Corvette_ZR1")
            return 16;
        else if (carname == "BMW_X5")
            return 17;
        else if (carname == "Toyota_GT86")
            return 18;
        else if (carname == "Nissan_370Z")
            return 19;
        else if (carname == "BMW_M6")
            return 20;
        else if (carname == "Range_Rover")
            return 21;
        else if (carname == "Zonvord_SS500")
            return 22;
        else if (carname == "Dodge_Viper_ACR")
            return 23;
        else if (carname == "Sports_Bike")
            return 24;
        else if (carname == "Maserati_Granturismo")
            return 25;
        else if (carname == "Audi_R8_V10")
            return 26;
        else if (carname == "Lamborghini_Reventon")
            return 27;
        else if (carname == "Koenigsegg_Agera")
            return 28;
        else if (carname == "McLaren_MP4_12C")
            return 29;
        else if (carname == "Bugatti")
            return 30;
        else if (carname == "Formula1")
            return 31;
        else
            return 0;
    }
    /// <summary>
    /// Local offset of the cop light rig on each car body; unlisted names, including both bikes,
    /// get zero, though createCopLights never asks for the bikes.
    /// </summary>
    public virtual UnityEngine.Vector3 getCopLightsPosition(string carname)
    {
        if (carname == "Shelby_GT500KR_Pro_Touring")
            return new UnityEngine.Vector3(0, 0.05f, -0.301f);
        else if (carname == "Renault_ClioSport_V6")
            return new UnityEngine.Vector3(0, 0.082f, -0.301f);
        else if (carname == "Jeep_Wrangler_Rubicon")
            return new UnityEngine.Vector3(0, 0.673f, -0.024f);
        else if (carname == "Ceptre_ZZ650")
            return new UnityEngine.Vector3(0, 0.05f, -0.127f);
        else if (carname == "Dodge_Ram_Offroad")
            return new UnityEngine.Vector3(0, 0.436f, 0.445f);
        else if (carname == "Cenzo_CR200")
            return new UnityEngine.Vector3(0, 0.112f, -0.301f);
        else if (carname == "Nissan_GTR")
            return new UnityEngine.Vector3(0, 0.089f, -0.407f);
        else if (carname == "Dodge_Charger")
            return new UnityEngine.Vector3(0, -0.019f, -0.066f);
        else if (carname == "Chevrolet_Camaro_ZLR")
            return new UnityEngine.Vector3(0, 0.067f, -0.301f);
        else if (carname == "BMW_X5")
            return new UnityEngine.Vector3(0, 0.447f, -0.126f);
        else if (carname == "Nissan_370Z")
            return new UnityEngine.Vector3(0, 0.088f, -0.301f);
        else if (carname == "BMW_M6")
            return new UnityEngine.Vector3(0, 0.105f, -0.35f);
        else if (carname == "Zonvord_SS500")
            return new UnityEngine.Vector3(0, -0.002f, -0.498f);
        else if (carname == "Dodge_Viper_ACR")
            return new UnityEngine.Vector3(0, -0.068f, -0.531f);
        else if (carname == "Audi_R8_V10")
            return new UnityEngine.Vector3(0, 0.014f, -0.199f);
        else if (carname == "Koenigsegg_Agera")
            return new UnityEngine.Vector3(0, -0.1f, -0.028f);
        else if (carname == "Bugatti")
            return new UnityEngine.Vector3(0, -0.033f, -0.03f);
        else if (carname == "Formula1")
            return new UnityEngine.Vector3(0, -0.797f, -0.961f);
        else if (carname == "Dodge_Ram_SRT10")
            return new UnityEngine.Vector3(0, 0.609f, -0.037f);
        else if (carname == "Fiat_500_Abarth")
            return new UnityEngine.Vector3(0, 0.229f, -0.113f);
        else if (carname == "Mitsubishi_Evolution")
            return new UnityEngine.Vector3(0, 0.214f, -0.311f);
        else if (carname == "Hummer_H1_Alpha")
            return new UnityEngine.Vector3(0, 0.696f, 0.758f);
        else if (carname == "VW_Golf")
            return new UnityEngine.Vector3(0, 0.262f, -0.401f);
        else if (carname == "BMW_Z4")
            return new UnityEngine.Vector3(0, -0.293f, 0.682f);
        else if (carname == "Chevrolet_Corvette_ZR1")
            return new UnityEngine.Vector3(0, 0, -0.529f);
        else if (carname == "Toyota_GT86")
            return new UnityEngine.Vector3(0, 0.053f, -0.413f);
        else if (carname == "Range_Rover")
            return new UnityEngine.Vector3(0, 0.303f, 0.199f);
        else if (carname == "Maserati_Granturismo")
            return new UnityEngine.Vector3(0, 0.134f, -0.334f);
        else if (carname == "Lamborghini_Reventon")
            return new UnityEngine.Vector3(0, -0.042f, 0);
        else if (carname == "McLaren_MP4_12C")
            return new UnityEngine.Vector3(0, -0.03f, -0.174f);
        else
            return UnityEngine.Vector3.zero;
    }
    /// <summary>
    /// Clears the static instance so other scripts stop reaching a destroyed controller, and
    /// disconnects from the legacy Network session if one is active.
    /// </summary>
    public virtual void OnDestroy()
    {
        carControl_Instance = null;
        UnityEngine.MonoBehaviour.Destroy(GetComponent("CarControl_MyScript"));
        if (UnityEngine.Network.peerType != UnityEngine.NetworkPeerType.Disconnected)
            UnityEngine.Network.Disconnect();
    }
    /// <summary>
    /// Cap on the doubled distance in updateOpponentCarDistanceText and the divisor for the bar
    /// fill.
    /// </summary>
    private float MAXDISTANCE = 501f;
    /// <summary>
    /// Latest bar fill, from 0 up to about 1.
    /// </summary>
    private float fillFactor;
    public virtual void Main()
    {
    }
}
