/*
 * Drives the local player's car in a two-player online race. Start loads the car's stats from
 * PlayerPrefs through carProperties, places the car at a host or guest spot, and sets the body
 * tilt limits. Each FixedUpdate reads the pause state from the pause button, reads input for the
 * chosen controller scheme, then applies force or drag and recomputes speed. Each Update moves the
 * car sideways, tilts the body, picks a gear and measures the gap to the opponent. Both loops run
 * only while not paused, after an opponent has joined, and when the photon view is locally owned.
 * showGameOverWindow ends the race; it is reached from the distance check, a traffic hit or
 * outside callers.
 */
using UnityEngine;
using UnityEngine.UI;
using TouchControlsKit;
using System;

public class VehicleController_OnlineScript : MonoBehaviour
{
    /// <summary>
    /// Supplies per-car stats keyed by the selected car name; it must be assigned before Start,
    /// because setCarPropertiesFromPreference reads it there.
    /// </summary>
    public CarUpgradeLevel_SetandGet carProperties;
    bool mobileDevice;
    Transform playerCar_Transform;
    Rigidbody playerCar_RigidBody;
    public bool leftTurnSkid = false, rightTurnSkid = false;
    /// <summary>
    /// Latest steering and throttle axes written by updateInputAxis; a vertical value below zero
    /// means braking, both in applyForce and for the brake-light script, which reads it.
    /// </summary>
    public float horizontal = 0f, vertical = 0f;
    /// <summary>
    /// Picks one of the input schemes 0 to 6 in updateInputAxis; any other value matches no case,
    /// so horizontal and vertical keep their previous values.
    /// </summary>
    int controller_index;
    int maxTorque;
    public float topSpeed;
    float inputAcceleration_X;
    /// <summary>
    /// World x limits for the car; realControls clamps the position to them, updateInputAxis blocks
    /// steering past them, and rotateCarBody levels the body at them.
    /// </summary>
    private float leftBoundAxis = 47.69f, rightBoundAxis = 58.35f;
    /// <summary>
    /// Each holds one of the trigger-name constants below as a state; within this class they are
    /// only compared in rotateCarBody to choose roll, lift and pitch.
    /// </summary>
    string carXAnimation, carZAnimation;
    const string ACCELERATING_ANIM = "Acceleration_Trigger", GEARSHIFT_ANIM = "GrearShift_Trigger", BRAKE_ANIM = "Brake_Trigger",
                TURNLEFT_ANIM = "TurnLeft_Trigger", TURNRIGHT_ANIM = "TurnRight_Trigger", STRAIGHT_ANIM = "Straight_Trigger", IDLE_ANIM = "Idle_Trigger";
    /// <summary>
    /// Both are overwritten by updateCarBodyZRotation in Start; carBodyRotationSpeed turns
    /// horizontal into roll degrees per second in rotateCarBody.
    /// </summary>
    float carBodyRotationSpeed = 2600f, carBodyMinimumRotation = -0.085f;
    int rotation_speed = 10;
    float carBody_startingPosition;
    Vector3 startingPosition;
    /// <summary>
    /// Below this speed applyForce ignores the throttle input and pushes with a stronger torque
    /// curve.
    /// </summary>
    const float bottomSpeed = 25f;

    //declearing max angle to which the car can turn
    float maxSteeringAngle = 600f, maxSteeringAngle_testing = 500f;
    /// <summary>
    /// Set by updateCarBodyZRotation from the camera-angle preference; these are the roll, pitch
    /// and lift limits that rotateCarBody eases the body toward.
    /// </summary>
    float carBodyMaximumZRotation, carBodyMaximumXRotation, carBodyMaximumYPosition;

    //Array of gear ratio
    int[] gearRatio = new int[5];
    //boolean value for checking boundary collide

    bool boundaryCollided;

    //boolean value for checking if the game should end

    bool timeTrailDeath, highspeedReached, accelerationPressed, brakeApplied, sheildActivated, bombActivated;
    /// <summary>
    /// Recomputed each FixedUpdate as the inverse of the pause button being active, so the game
    /// counts as paused while that button is hidden; Update reads the value from the latest physics
    /// step.
    /// </summary>
    public bool gamePaused;
    string selectedCar;
    //Variable for calculating steeringangle
    private float steeringangle, gearMinValue, gearMaxValue, gearShiftingTime;
    int previousGear; //previous gear index

    float enginePitch;
    /// <summary>
    /// Seconds of nitro left; it starts at 5, drains while nitro is held, and the nitro bar shows
    /// nitroTime / 5.
    /// </summary>
    private float rotation_x, rotation_z, inputrotationaxis_z, nitroTime = 5;
    private float highSpeedTime;
    /// <summary>
    /// Set to 2 or 1 by updateInputAxis in each FixedUpdate before applyForce multiplies by it.
    /// </summary>
    float nitroBooster;

    /// <summary>
    /// Rigidbody speed times 2.2, rounded to a whole number; it is compared with topSpeed, the gear
    /// ceilings, bottomSpeed and the skid threshold of 100.
    /// </summary>
    public float currentSpeed;
    /// <summary>
    /// speed_factor is currentSpeed / topSpeed and serves as the lerp position for the torque and
    /// brake curves; it reaches 1 at top speed.
    /// </summary>
    float speed_factor, brakeFactor, handlingFactor;
    int topHandling;
    /// <summary>
    /// handMultiplier and trans_temp give the sideways step that updateCarControlValues computes
    /// and realControls applies.
    /// </summary>
    float handMultiplier, accel_factor, addDragValue, trans_temp;
    //for gamepaused setup
    GameObject pause_GO;
    public GameObject carbody;
    public Transform carBody_Transform;
    public Transform frontLeft_Trans, frontRight_Trans, rearLeft_Trans, rearRight_Trans;
    Vector3 toPos;
    Image nitroBar_Image;
    public GameObject nitroAnimation_GO;

    //Online Data
    public bool opponentJoined = false, playerHost;
    public GameObject oneOnOneGameOver_GO;
    public bool playerWon = false, opponentWon = false;
    Transform opponentCar_Transform;
    public GameObject tempBody_GO,mainBody_GO;
    private AudioSource engineSound;
    public AudioClip engineSound_Clip;
    /// <summary>
    /// Twice the straight-line world distance to the opponent car, rounded.
    /// </summary>
    public int opponentDistance;
    /// <summary>
    /// True when this car's z, the axis applyForce pushes along, is greater than the opponent's.
    /// </summary>
    public bool leading;
    public PhotonView myPhotonView;
    int gameSound;

    void Start()
    {  
        // A value of -1 leaves the frame rate at the platform default.
        Application.targetFrameRate = -1;
        increaseGamesPlayed(); //increase games played variable in player prefs...
        selectedCar = PlayerPrefs.GetString("SelectedCar", "Shelby_GT500KR_Pro_Touring");
        // Must run after selectedCar is read, since every stat is looked up by that name.
        setCarPropertiesFromPreference();
        controller_index = PlayerPrefs.GetInt("ControllerIndex", 1);
        inputAcceleration_X = PlayerPrefs.GetFloat("InputAcceleration_X", 0f);
        //getting componenets
        playerCar_RigidBody = this.gameObject.GetComponent<Rigidbody>();
        playerCar_Transform = this.gameObject.GetComponent<Transform>();
        carBody_Transform = carbody.gameObject.GetComponent<Transform>();
        nitroBar_Image = GameObject.FindGameObjectWithTag("NitroBar").GetComponent<Image>();
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mobileDevice = true;
        }
        else
        {
            mobileDevice = false;
        }
        carZAnimation = STRAIGHT_ANIM;
        carXAnimation = IDLE_ANIM;
        // Resting local height of the body; rotateCarBody returns it there whenever the car is not
        // turning or is at a bound.
        carBody_startingPosition = carBody_Transform.localPosition.y;
        playerCar_Transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        // The two spots differ only in x, 51.47 for the host and 54.74 otherwise, and both lie
        // between the bounds 47.69 and 58.35.
        if (playerHost)
        {
            startingPosition = new Vector3(51.47f, -1.33f, -5.357143f);

        }
        else
        {
            startingPosition = new Vector3(54.74f, -1.33f, -5.357143f);
        }
        playerCar_Transform.position = startingPosition;
        // Needs selectedCar already set, because the bike names get their own roll limits.
        updateCarBodyZRotation();
        // An object tagged PauseButton must exist, because FixedUpdate reads it on every step.
        pause_GO = GameObject.FindGameObjectWithTag("PauseButton");
        // Moves the center of mass 9 units below the rigidbody's origin.
        playerCar_RigidBody.centerOfMass = new Vector3(0f, -9f, 0f);
    }

    void increaseGamesPlayed()
    {
        int gamesPlayed = PlayerPrefs.GetInt("TotalGamesPlayed", 0);
        gamesPlayed++;
        PlayerPrefs.SetInt("TotalGamesPlayed", gamesPlayed);
    }
    /// <summary>
    /// Starts the race on this side: it marks the opponent as joined, makes this player the host
    /// and looks up the opponent car; if the car is not found yet, updateOpponentDistance retries
    /// each frame.
    /// </summary>
    public void opponentFound()
    {
        opponentJoined = true;
        playerHost = true;
        findOpponentTransform();
    }

    /// <summary>
    /// The waiting overlay is hidden only after the opponent car is found.
    /// </summary>
    void findOpponentTransform()
    {
        GameObject oppoCar_GO = GameObject.FindGameObjectWithTag("OpponentCar");
        if (oppoCar_GO != null)
        {
            opponentCar_Transform = oppoCar_GO.transform;
            GameObject waiting_GO = GameObject.FindGameObjectWithTag("Waiting_GO");
            if (waiting_GO != null)
            {
                waiting_GO.SetActive(false);
            }
        }

    }

    void Update()
    {
        // Movement, gear and body tilt run per rendered frame, but they use the input axes and
        // speed from the latest FixedUpdate.
        if (!gamePaused && opponentJoined && myPhotonView.isMine) {
            carControls();
            updateCarGear();
            rotateCarBody();
            updateOpponentDistance();
        }
    }

    void FixedUpdate()
    {
        // Runs before the gate below, so a pause or resume takes effect within the same physics
        // step.
        gamePaused = !pause_GO.activeInHierarchy;
        if (!gamePaused && opponentJoined && myPhotonView.isMine)
        {
            checkTurnSkidMarks();
            updateInputAxis();
            // applyForce uses currentSpeed and speed_factor from the previous step, because both
            // are recomputed only after it runs.
            applyForce();
            currentSpeed = playerCar_RigidBody.velocity.magnitude * 2.2f;
            currentSpeed = Mathf.Round(currentSpeed);
            speed_factor = (currentSpeed / topSpeed);
            // Uses the horizontal value just read, so the steering angle and sideways step match
            // this step's input.
            updateCarControlValues();
        }
    }
    /// <summary>
    /// Derives the driving stats from the car's preference values. maxTorque uses integer
    /// arithmetic, so an acceleration of 10 gives 10 * 1 / 3 = 3. Gear ceilings are evenly spaced
    /// fifths of top speed: with topSpeed 200 the step is 40, giving 40, 80, 120, 160 and 215.
    /// </summary>
    void setCarPropertiesFromPreference()
    {
        maxTorque = carProperties.getAcceleration(selectedCar) * 1 / 3;
        topSpeed = carProperties.getSpeed(selectedCar);
        handlingFactor = (float)(carProperties.getHandling(selectedCar) * 1.4);
        maxSteeringAngle = carProperties.getSteeringAngle(selectedCar) * 2f;
        brakeFactor = carProperties.getBrake(selectedCar) / 13;

        float gearStepValue = topSpeed / 5f;
        for (int i = 0; i < gearRatio.Length; i++)
        {
            // The top gear's ceiling gets 15 extra, so it lies above topSpeed and updateCarGear
            // still finds a gear at full speed.
            if (i == 4)
            {
                gearRatio[i] = (int)((i + 1) * gearStepValue + 15f);
            }
            else
            {
                gearRatio[i] = (int)((i + 1) * gearStepValue);
            }
        }
        topHandling = (int)(carProperties.getTopHandling(selectedCar) * 1.9);
    }

    /// <summary>
    /// Called only while the opponent has joined; it keeps retrying the lookup until the opponent
    /// car exists.
    /// </summary>
    void updateOpponentDistance()
    {
        if (opponentCar_Transform != null)
        {
            opponentDistance = Mathf.RoundToInt(Vector3.Distance(playerCar_Transform.position, opponentCar_Transform.position)*2f);
            if (playerCar_Transform.position.z > opponentCar_Transform.position.z)
            {
                leading = true;
            }
            else
            {
                leading = false;
            }
            // Only a narrow window of 500 to 519 ends the race, won by the car ahead. A gap that
            // jumps past 520 between two frames never triggers it.
            if (opponentDistance > 500 && opponentDistance < 520)
            {
                showGameOverWindow(leading, !leading, true, false);
            }
        }
        else
        {
            findOpponentTransform();
        }
    }

    /// <summary>
    /// Does nothing when an object tagged GameOver already exists, so later distance or collision
    /// triggers do not replace the first result. Otherwise it builds the game-over window under the
    /// play canvas and hides the online controls.
    /// </summary>
    public void showGameOverWindow(bool playerStatus, bool opponentStatus, bool connectionStatus, bool carCrashed)
    {
        if (GameObject.FindGameObjectWithTag("GameOver") == null)
        {
            playerWon = playerStatus;
            opponentWon = opponentStatus;
            GameObject gameOver_GO = Instantiate(oneOnOneGameOver_GO, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject playGO = GameObject.FindGameObjectWithTag("Play_CanvasGO");
            gameOver_GO.transform.SetParent(playGO.transform);
            gameOver_GO.transform.localPosition = Vector3.zero;
            gameOver_GO.transform.localScale = Vector3.one;
            // Zero offsets on both corners stretch the window to fill its parent canvas.
            gameOver_GO.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            gameOver_GO.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            OneOnOne_OnlineScript gameOverScript = gameOver_GO.GetComponent<OneOnOne_OnlineScript>();
            // Only this player's status goes to the window; the opponent's status is kept in
            // opponentWon.
            gameOverScript.GetAndShowResult(playerStatus, connectionStatus, carCrashed);
            GameObject gameControllerGO = GameObject.FindGameObjectWithTag("OnlineGame_GO");
            OnlineGame_Script controllerScript = gameControllerGO.GetComponent<OnlineGame_Script>();
            controllerScript.hideAllControls();
        }
    }

    public void showMainBody() {
        // The two bike names skip the body swap.
        if (selectedCar != "Vintage_Bike" && selectedCar != "Sports_Bike")
        {
            tempBody_GO.SetActive(false);
            mainBody_GO.SetActive(true);
        }
    }

    public void showTempBody() {
        if (selectedCar != "Vintage_Bike" && selectedCar != "Sports_Bike") {
            tempBody_GO.SetActive(true);
            mainBody_GO.SetActive(false);
        }
    }
    /// <summary>
    /// Removes the engine AudioSource component; checkAndCreateGameSound adds a new one when
    /// engineSound is null.
    /// </summary>
    public void destroyGameSound() {
        Destroy(engineSound);
    }
    void checkAndCreateGameSound()
    {
        // The GameSound preference defaults to 1; the source is added to the main camera, loops,
        // and plays at volume 0.45.
        if (PlayerPrefs.GetInt("GameSound", 1) == 1 && engineSound == null)
        {
            gameSound = 1;
            GameObject mainCamera_GO = GameObject.FindGameObjectWithTag("MainCamera");
            engineSound = mainCamera_GO.gameObject.AddComponent<AudioSource>();
            engineSound.clip = engineSound_Clip;
            engineSound.Play();
            engineSound.loop = true;
            engineSound.volume = 0.45f;
        }
        else
        {
            gameSound = 0;
            if (engineSound != null)
            {
                Destroy(engineSound);
            }
        }
    }

    void setInitialSpeed()
    {
        playerCar_RigidBody.velocity = new Vector3(0f, 0f, 3f);
    }

    /// <summary>
    /// Turns steering input into a yaw angle and a sideways step. Example: horizontal -0.4 gives a
    /// magnitude of 0.4, a steering angle of 10, then -10 after the sign is restored. Mathf.Lerp
    /// clamps its position to 0..1, so a summed axis above 1 still caps the angle at 25.
    /// </summary>
    void updateCarControlValues()
    {
        float preHorizontalAxis = horizontal;
        if (preHorizontalAxis < 0)
        {
            preHorizontalAxis = preHorizontalAxis * -1;
        }
        steeringangle = Mathf.Lerp(0f, 25f, preHorizontalAxis);
        if (horizontal < 0)
        {
            steeringangle = steeringangle * -1f;
        }
        // The handling multiplier rises from 4 * handlingFactor with no steering to topHandling at
        // full lock.
        handMultiplier = Mathf.Lerp((4 * handlingFactor), topHandling, preHorizontalAxis);
        // Inside FixedUpdate, Time.deltaTime is the fixed step; the signed horizontal sets which
        // way the step goes.
        trans_temp = Time.deltaTime * horizontal * handMultiplier;
    }

    void checkTurnSkidMarks()
    {
        // Skid flags are set only above speed 100 and with more than half steering; otherwise both
        // are cleared.
        if (horizontal < -0.5 && currentSpeed > 100)
        {
            leftTurnSkid = true;
            rightTurnSkid = false;
        }
        else if (horizontal > 0.5 && currentSpeed > 100)
        {
            leftTurnSkid = false;
            rightTurnSkid = true;
        }
        else
        {
            leftTurnSkid = false;
            rightTurnSkid = false;
        }
    }
    /// <summary>
    /// Eases the body toward a target roll, pitch and height. Example: horizontal 0.5, a 0.016 s
    /// frame and rotation speed 4000 give 32 degrees of raw roll, which a turn then clamps to the
    /// roll limit. The idle branch leaves the roll unclamped, but there horizontal is within 0.001
    /// of zero.
    /// </summary>
    void rotateCarBody()
    {
        rotation_x = 0f;
        rotation_z = 0f;
        inputrotationaxis_z = carBodyRotationSpeed * horizontal * Time.deltaTime;
        toPos = carBody_Transform.localPosition;
        if (carZAnimation == TURNLEFT_ANIM)
        {
            toPos.y = (carBody_startingPosition + carBodyMaximumYPosition);
            if (inputrotationaxis_z > -carBodyMaximumZRotation)
            {
                rotation_z = inputrotationaxis_z;
            }
            else
            {
                rotation_z = -carBodyMaximumZRotation;
            }

        }
        else if (carZAnimation == TURNRIGHT_ANIM)
        {
            toPos.y = (carBody_startingPosition + carBodyMaximumYPosition);
            if (inputrotationaxis_z < (carBodyMaximumZRotation))
            {
                rotation_z = inputrotationaxis_z;

            }
            else
            {
                rotation_z = (carBodyMaximumZRotation);
            }

        }
        else
        {
            rotation_z = (inputrotationaxis_z);
            toPos.y = carBody_startingPosition;
        }
        if (carXAnimation == BRAKE_ANIM)
        {
            rotation_x = (carBodyMaximumXRotation);
        }
        else if (carXAnimation == GEARSHIFT_ANIM)
        {
            // The gear-shift pitch is half the roll limit, not the pitch limit.
            rotation_x = (carBodyMaximumZRotation / 2f);
        }
        else if (carXAnimation == ACCELERATING_ANIM)
        {
            rotation_x = -(carBodyMaximumXRotation);
        }
        else
        {
            rotation_x = 0f;
        }
        // The roll sign is mirrored for the two bike names.
        if (selectedCar == "Sports_Bike" || selectedCar == "Vintage_Bike")
        {
            rotation_z *= -1f;
        }
        // At or beyond either bound, the body eases back to level and to its rest height instead
        // of tilting.
        if (transform.position.x >= rightBoundAxis || transform.position.x <= leftBoundAxis)
        {
            toPos.y = carBody_startingPosition;
            // Each frame moves a fraction deltaTime * rotation_speed of the remaining way; with
            // 0.016 s and 14 that is 0.224, so the body approaches the target gradually.
            carBody_Transform.rotation = Quaternion.Lerp(carBody_Transform.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * rotation_speed);
            carBody_Transform.localPosition = Vector3.Lerp(carBody_Transform.localPosition, toPos, Time.deltaTime * rotation_speed);
        }
        else
        {
            carBody_Transform.rotation = Quaternion.Lerp(carBody_Transform.rotation, Quaternion.Euler(rotation_x, steeringangle, rotation_z), Time.deltaTime * rotation_speed);
            carBody_Transform.localPosition = Vector3.Lerp(carBody_Transform.localPosition, toPos, Time.deltaTime * rotation_speed);
        }
    }

    /// <summary>
    /// Takes the first gear whose ceiling is above the current speed. With ceilings 40, 80, 120,
    /// 160 and 215 and a speed of 90, that is gear 2 with range 80..120, so enginePitch = (90 - 80)
    /// / 40 = 0.25. If the speed reaches the top ceiling, no gear matches and currentGear stays 0.
    /// </summary>
    void updateCarGear()
    {
        int currentGear = 0;
        for (int i = 0; i < gearRatio.Length; i++)
        {
            if (gearRatio[i] > currentSpeed)
            {
                currentGear = i;
                break;
            }
        }

        if (currentGear == 0)
        {
            gearMinValue = 0;
        }
        else
        {
            gearMinValue = gearRatio[currentGear - 1];
        }
        gearMaxValue = gearRatio[currentGear];
        if (previousGear < currentGear)
        {
            // An upshift opens a 0.5 s real-time window, which moveBodyUp reads to show the shift
            // pose.
            gearShiftingTime = Time.realtimeSinceStartup + 0.5f;
        }
        previousGear = currentGear;
        enginePitch = (currentSpeed - gearMinValue) / (gearMaxValue - gearMinValue);
    }

    public void updateCarBodyZRotation() {
        int temp = 0, camera_angle = 0;
            // CameraAngle defaults to 2; a value of 3 gives no pitch or lift, 2 gives pitch 1 and
            // lift 0.025, and any other value gives pitch 6 and lift 0.1.
            if (PlayerPrefs.GetInt("CameraAngle",2) == 3) {
                  camera_angle = 0;
                  temp = 0;
                  carBodyMaximumXRotation = 0f;
                  carBodyMaximumYPosition = 0f;
            }
            else if (PlayerPrefs.GetInt("CameraAngle",2) == 2) {
                camera_angle = 10;
                carBodyMaximumXRotation = 1f;
                carBodyMaximumYPosition = 0.025f;
            }
            else {
                camera_angle = 10;
                carBodyMaximumXRotation = 6f;
                carBodyMaximumYPosition = 0.1f;
            }

            if (selectedCar == "Sports_Bike")
            {
                carBodyMaximumZRotation = (camera_angle);
                carBodyRotationSpeed = 4000f;
                carBodyMinimumRotation = 0.095f;
                rotation_speed = 10;
            }
            else if(selectedCar == "Vintage_Bike")
            {
                carBodyMaximumZRotation = (camera_angle);
                carBodyRotationSpeed = 4000f;
                carBodyMinimumRotation = 0.095f;
                rotation_speed = 10;
            }
            else
            {
                // temp stays 0 on every path, so cars get a roll limit of 0; only the bike names
                // get camera_angle as their limit.
                carBodyMaximumZRotation = (camera_angle + 5) * (temp);
                carBodyRotationSpeed = 4000f;
                carBodyMinimumRotation = 0.085f;
                rotation_speed = 14;
            }

    }

    /// <summary>
    /// The branches are checked in order, so below bottomSpeed the car always accelerates, even
    /// while braking. Example: with maxTorque 3 and speed_factor 0.1, the force is Lerp(21, 3, 0.1)
    /// = 19.2, times nitroBooster. Braking adds no reverse force and only raises drag.
    /// </summary>
    void applyForce()
    {
        if (currentSpeed < bottomSpeed)
        {
            // This overwrites the public vertical value, so the brake lights stay off at low
            // speed.
            vertical = 1;
            accel_factor = Mathf.Lerp((maxTorque * 7), maxTorque, speed_factor) * vertical * nitroBooster;
            playerCar_RigidBody.AddForce(Vector3.forward * accel_factor);
            playerCar_RigidBody.drag = 0.01f;
        }
        else if (vertical < 0)
        {

            // Drag falls from brakeFactor toward half of it as speed rises.
            addDragValue = Mathf.Lerp(brakeFactor, (brakeFactor / 2), (speed_factor * nitroBooster));
            playerCar_RigidBody.drag = addDragValue;

        }
        else if (currentSpeed >= topSpeed)
        {
            playerCar_RigidBody.drag = 0.01f;
        }
        else
        {
            // A vertical of 0 gives no force here, so the car coasts on a drag of 0.01.
            accel_factor = Mathf.Lerp((maxTorque * 3), maxTorque, speed_factor) * vertical * nitroBooster;
            playerCar_RigidBody.AddForce(Vector3.forward * accel_factor);
            playerCar_RigidBody.drag = 0.01f;
        }
    }

    void carControls()
    {
        realControls();
    }
    /// <summary>
    /// Past a bound while steering outward or straight, the car is snapped back to the bound with
    /// level rotations and marked as at the boundary. Steering back inward falls through to normal
    /// movement.
    /// </summary>
    void realControls()
    {
        if (playerCar_Transform.position.x < leftBoundAxis && horizontal * 10f <= 0)
        {
            if (horizontal < 0)
            {
                horizontal = 0f;
            }
            Vector3 pos = playerCar_Transform.position;
            pos.x = leftBoundAxis;
            playerCar_Transform.position = pos;
            playerCar_RigidBody.transform.eulerAngles = Vector3.zero;
            carBody_Transform.eulerAngles = Vector3.zero;
            steeringangle = 0f;
            boundaryCollided = true;
            carZAnimation = IDLE_ANIM;
        }
        else if (playerCar_Transform.position.x > rightBoundAxis && horizontal * 10f >= 0)
        {
            if (horizontal > 0)
            {
                horizontal = 0f;
            }
            Vector3 pos = playerCar_Transform.position;
            pos.x = rightBoundAxis;
            playerCar_Transform.position = pos;
            playerCar_RigidBody.transform.eulerAngles = Vector3.zero;
            carBody_Transform.eulerAngles = Vector3.zero;
            steeringangle = 0f;
            boundaryCollided = true;
            carZAnimation = IDLE_ANIM;
        }
        else
        {
            setTurnAnimation();
            if (!gamePaused)
            {
                // Translate works in local space, so the sideways step follows the yaw set on the
                // previous call.
                playerCar_Transform.Translate(new Vector3(trans_temp, 0, 0));
                playerCar_RigidBody.transform.rotation = Quaternion.Euler(0f, steeringangle, 0f);
            }
            boundaryCollided = false;
        }
        // highSpeedTime accumulates while the car is within 3 of top speed and is not reset when
        // the car drops below.
        if (currentSpeed >= (topSpeed - 3f))
        {
            highspeedReached = true;
            highSpeedTime += Time.deltaTime;
        }
        else
        {
            highspeedReached = false;
        }
    }

    void moveBodyUp()
    {
        // Shows the gear-shift pose during the 0.5 s after an upshift and the accelerating pose
        // after that.
        if (gearShiftingTime > Time.realtimeSinceStartup)
        {
            carXAnimation = GEARSHIFT_ANIM;

        }
        else
        {
            carXAnimation = ACCELERATING_ANIM;
        }
    }

    void moveBodyDown()
    {
        if (carXAnimation != BRAKE_ANIM)
        {
            carXAnimation = BRAKE_ANIM;
        }
    }
    void resetBodyRotaion()
    {
        if (carXAnimation != IDLE_ANIM)
        {
            carXAnimation = IDLE_ANIM;
        }
    }
    void setTurnAnimation()
    {
        // A dead zone of ±0.001 counts as straight.
        if (horizontal < -0.001)
        {
            carZAnimation = TURNLEFT_ANIM;
        }
        else if (horizontal > 0.001)
        {
            carZAnimation = TURNRIGHT_ANIM;
        }
        else
        {
            carZAnimation = IDLE_ANIM;
        }
    }
    void rotateTiers()
    {
        // Each wheel spins about its local x axis at currentSpeed * 60 degrees per second.
        frontLeft_Trans.Rotate(currentSpeed * 60f * Time.deltaTime, 0, 0);
        frontRight_Trans.Rotate(currentSpeed * 60f * Time.deltaTime, 0, 0);
        rearLeft_Trans.Rotate(currentSpeed * 60f * Time.deltaTime, 0, 0);
        rearRight_Trans.Rotate(currentSpeed * 60f * Time.deltaTime, 0, 0);
    }

    void updateInputAxis()
    {
        // The bar shows the nitro level from before this step's drain or refill.
        nitroBar_Image.fillAmount = nitroTime / 5f;
        switch (controller_index)
        {
            case 0:
                // Touch and keyboard axes are added together, so the sum can go beyond ±1.
                horizontal = TCKInput.GetAxis("steeringWheel", AxisType.X) + Input.GetAxis("Horizontal");
                vertical = TCKInput.GetAxis("moveJoystick", AxisType.Y) + Input.GetAxis("Vertical");
                break;

            case 1:
                horizontal = Input.acceleration.x;
                vertical = TCKInput.GetAxis("DPad_TILTING_ACCELRATION", AxisType.Y);
                break;

            case 2:
                // D-pad steering is divided by 8, so a full press gives a horizontal of 0.125.
                horizontal = TCKInput.GetAxis("DPad_ARROW_STEER", AxisType.X) / 8f;
                vertical = TCKInput.GetAxis("DPad_ARROW_ACCELRATION", AxisType.X);
                break;

            case 3:
                horizontal = TCKInput.GetAxis("Joystick", AxisType.X);
                vertical = TCKInput.GetAxis("Joystick", AxisType.Y);
                break;

            case 4:
                horizontal = TCKInput.GetAxis("steeringWheel_AUTO", AxisType.X) + Input.GetAxis("Horizontal");
                // Schemes 4 to 6 accelerate on their own: vertical is 1 unless the brake pad reads
                // negative.
                if (TCKInput.GetAxis("DPad_AUTOSTEER_BRAKE", AxisType.X) < 0)
                {
                    vertical = TCKInput.GetAxis("DPad_AUTOSTEER_BRAKE", AxisType.X);
                }
                else
                {
                    vertical = 1f;
                }
                break;

            case 5:
                horizontal = Input.acceleration.x;
                if (TCKInput.GetAxis("DPad_AUTO_TILT_BRAKE", AxisType.X) < 0)
                {
                    vertical = TCKInput.GetAxis("DPad_AUTO_TILT_BRAKE", AxisType.X);
                }
                else
                {
                    vertical = 1f;
                }
                break;

            case 6:
                horizontal = TCKInput.GetAxis("DPad_STEERING", AxisType.X) / 8f;
                if (TCKInput.GetAxis("DPad_BRAKE", AxisType.X) < 0)
                {
                    vertical = TCKInput.GetAxis("DPad_BRAKE", AxisType.X);
                }
                else
                {
                    vertical = 1f;
                }
                break;
        }
        // At a bound, only steering back inward is kept.
        if (playerCar_Transform.position.x >= rightBoundAxis)
        {
            if (horizontal > 0)
            {
                horizontal = 0f;
            }
        }
        else if (transform.position.x <= leftBoundAxis)
        {
            if (horizontal < 0)
            {
                horizontal = 0f;
            }
        }


        // Nitro drains one second per second from a full 5 and forces full throttle, which
        // overrides braking. Refill runs at one sixth of real time and only below 4.9, so going
        // from empty to 4.9 takes about 29.4 seconds.
        if (TCKInput.GetAxis("DPad_NITRO", AxisType.X) != 0 && currentSpeed < topSpeed && nitroTime > 0)
        {
            nitroTime = nitroTime - Time.deltaTime;
            nitroBooster = 2f;
            nitroAnimation_GO.SetActive(true);
            vertical = 1;
        }
        else
        {
            nitroBooster = 1f;
            nitroAnimation_GO.SetActive(false);
            if (nitroTime < 4.9f)
            {
                nitroTime = nitroTime + Time.deltaTime / 6f;
            }
        }
    }

    /// <summary>
    /// A traffic hit ends the race as a crash loss for this player; touching the opponent while not
    /// leading sets brakeApplied.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        Debug.Log("Collided with " + collider.tag);
       if (myPhotonView.isMine) {
            if (collider.tag == "Traffic")
            {
                showGameOverWindow(false, true, true, true);
            }
            else if (collider.tag == "OpponentCar" && !leading) {
                brakeApplied = true;
            }
        }
    }

    void OnTriggerStay(Collider collider) {
        if (myPhotonView.isMine)
        {
            if (collider.tag == "OpponentCar" && !leading) {
                brakeApplied = true;
            }
        }
    }

    /// <summary>
    /// Leaving any trigger clears brakeApplied, not only leaving the opponent car.
    /// </summary>
    void OnTriggerExit(Collider collider) {
        if(myPhotonView.isMine) {
            if (brakeApplied) {
                brakeApplied = false;
            }
        }
    }
}
