/*
 * Moves a player vehicle forward along z with physics forces while it slides sideways within a
 * fixed x range. Start loads car stats and PlayerPrefs settings, places the car and fills the gear
 * thresholds. FixedUpdate reads the pause state, clamps the car to the bounds and reads input for
 * the chosen control scheme and nitro. It then applies force or drag and derives speed, steering
 * and sideways shift. Update skips while paused; otherwise it derives gear and engine pitch, tilts
 * the visible body and fires power-ups collected through trigger colliders.
 */
using UnityEngine;
using UnityEngine.UI;

using TouchControlsKit;


public class VehicleController_MyScript : MonoBehaviour {

	public CarUpgradeLevel_SetandGet carProperties;
	//Input Device	(Simple Touch-not advised, mobile device gyroscope, mobile device accelerometer)
	bool mobileDevice;

	Transform playerCar_Transform;
	Rigidbody playerCar_RigidBody;

	//SKID Marks
	public bool leftTurnSkid;
	public bool rightTurnSkid;

	//Road Boundaries
	float leftBoundAxis=47.69f;
	float rightBoundAxis=58.35f;

	//horizontal and vertical axis
	public float horizontal;
	public float vertical;

	/// <summary>
	/// Selects the input scheme in updateInputAxis, 0 to 6; any other value leaves horizontal and
	/// vertical as they were.
	/// </summary>
	int controller_index;

	//CAR Variables
	//Speed
	int maxTorque;
	public float topSpeed;
	
	/// <summary>
	/// Below this speed applyForce forces full throttle and uses a stronger force curve.
	/// </summary>
	float bottomSpeed=25;

	//Steering & Handling Performance
	float maxSteeringAngle=600;
	float maxSteeringAngle_testing=500;
	float inputAcceleration_X;

	float steeringangle;

	//GEARS
	int[]  gearRatio=new int[5];
	
	float gearMinValue;
	float gearMaxValue;

	/// <summary>
	/// Real time until which moveBodyUp shows the gear-shift pose; it is set half a second ahead on
	/// each upshift.
	/// </summary>
	float gearShiftingTime;

	int previousGear;

	float enginePitch;

	//Animation Variables
	string ACCELERATING_ANIM="Acceleration_Trigger";
	string GEARSHIFT_ANIM="GrearShift_Trigger";
	string BRAKE_ANIM="Brake_Trigger";
	string TURNLEFT_ANIM="TurnLeft_Trigger";
	string TURNRIGHT_ANIM="TurnRight_Trigger";
	string STRAIGHT_ANIM="Straight_Trigger";
	string IDLE_ANIM="Idle_Trigger";
	
	/// <summary>
	/// Current body poses, held as trigger names and compared by value in rotateCarBody.
	/// carXAnimation sets pitch (brake, shift, accelerate, idle); carZAnimation sets roll (left,
	/// right, straight, idle).
	/// </summary>
	string carXAnimation;
	string carZAnimation;
	
	private float rotation_x;
	private float rotation_z;
	float inputrotationaxis_z;
	
	float carBodyRotationSpeed=2600;
	float carBodyMinimumRotation=-0.085f;
	int rotation_speed=10;
	
	float carBody_startingPosition;
	Vector3 startingPosition;

	float carBodyMaximumZRotation;
	float carBodyMaximumXRotation;
	float carBodyMaximumYPosition;

	float highSpeedTime;
	
	//Efects Active
	bool boundaryCollided;
	bool timeTrailDeath;
	bool highspeedReached;
	bool accelerationPressed;

	public float currentSpeed;
	float speed_factor;
	
	public bool brakeApplied;
	
	//TRACTION//HANDLING
	float brakeFactor;
	float handlingFactor;
	int topHandling;
	float handMultiplier;
	
	float accel_factor;
	float addDragValue;
	private float trans_temp;
	
	//CHECK GAME PAUSED
	public bool gamePaused;
	
	public GameObject pause_GO;

	//POWER UPS
	bool sheildActivated;
	bool bombActivated;
	
	public GameObject carbody;
	public Transform carBody_Transform;	//PLAYER car to move
	public Transform frontLeft_Trans;
	public Transform frontRight_Trans;
	public Transform rearLeft_Trans;
	public Transform rearRight_Trans;
	
	Vector3 toPos;
	Image nitroBar_Image;

	/// <summary>
	/// nitroBooster multiplies applyForce's force: 2 while nitro burns, 1 otherwise. nitroTime is
	/// the seconds of nitro left, at most 5.
	/// </summary>
	float nitroBooster;
	float nitroTime=5;
	
	//CAR
	string selectedCar;

	public GameObject nitroAnimation_GO;

	//POWERUPS
	Image powerUp_img;
	public Sprite emptySprite;
	public Sprite sheildSprite;
	public Sprite explosionSprite;

	public GameObject sheildEffect;
	public GameObject bombExplosionEffect;

	private void Start(){
		powerUp_img=GameObject.FindGameObjectWithTag("PowerUpImage").GetComponent<Image>();

		// selectedCar must be read before setCarPropertiesFromPreference and
		// updateCarBodyZRotation, since both look it up.
		selectedCar=PlayerPrefs.GetString("SelectedCar","Shelby_GT500KR_Pro_Touring");

		setCarPropertiesFromPreference();

		controller_index=PlayerPrefs.GetInt("ControllerIndex",1);
		inputAcceleration_X=PlayerPrefs.GetFloat("InputAcceleration_X",0);


		playerCar_RigidBody=this.gameObject.GetComponent<Rigidbody>();
		playerCar_Transform=this.gameObject.GetComponent<Transform>();

		carBody_Transform=carbody.gameObject.GetComponent<Transform>();

		nitroBar_Image=GameObject.FindGameObjectWithTag("NitroBar").GetComponent<Image>();

		
		if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer){
			mobileDevice=true;
		}else{
			mobileDevice=false;
		}
		
		//Initial Intos
		
		carZAnimation=STRAIGHT_ANIM;
		carXAnimation=IDLE_ANIM;
		
		// The body's resting local height is captured before any tilt; rotateCarBody offsets from
		// it.
		carBody_startingPosition=carBody_Transform.localPosition.y;

		playerCar_Transform.rotation=Quaternion.Euler(0,0,0);

		startingPosition=new Vector3(52.98f,-1.33f,-5.357143f);		//setting initial position
		playerCar_Transform.position=startingPosition;
		
		updateCarBodyZRotation();
		
		setInitialSpeed();
		
		pause_GO=GameObject.FindGameObjectWithTag("PauseButton");
		
		// A center of mass far below the body keeps sideways forces from tipping the rigidbody.
		playerCar_RigidBody.centerOfMass=new Vector3(0,-9.0f,0);

	}//End Start

	private void Update(){

		if(!gamePaused){

			updateCarGear();

			rotateCarBody();


			checkPowerUpClicked();


		}//End If

	}//End Update


	private void FixedUpdate() { 
		
		// The game counts as paused whenever the pause button object is inactive in the hierarchy;
		// Update reads this same flag.
		gamePaused=!pause_GO.activeInHierarchy;
		
		if(!gamePaused){
			
			// carControls runs before updateInputAxis and updateCarControlValues, so the shift and
			// steering it applies come from the previous step's input.
			carControls();
			
			//Controls the left and Right Skids.
			
			checkTurnSkidMarks();
			
			updateInputAxis();

			applyForce();
			
			//CURRENT SPEED
			currentSpeed=playerCar_RigidBody.velocity.magnitude*2.2f;
			currentSpeed=Mathf.Round(currentSpeed);
			
			speed_factor=currentSpeed/topSpeed;
			
			updateCarControlValues();

		}//End If
		
	}//End FixedUpdate




	/// <summary>
	/// Turns the selected car's stats into tuning values. Torque is a third of acceleration, the
	/// steering angle is doubled, handling is scaled by 1.4 and top handling by 1.9.
	/// </summary>
	private void setCarPropertiesFromPreference(){

		maxTorque=carProperties.getAcceleration(selectedCar)/3;
		topSpeed=carProperties.getSpeed(selectedCar);
		handlingFactor=(float)(carProperties.getHandling(selectedCar)*1.4);
		maxSteeringAngle=carProperties.getSteeringAngle(selectedCar)*2;
		
		brakeFactor=carProperties.getBrake(selectedCar)/13;
		
		// Gear thresholds rise in steps of topSpeed/5, with 15 added to the last, each cast to
		// int. topSpeed 200 gives 40, 80, 120, 160 and 215.
		float temp_multipy=topSpeed/5.0f;
		
		for(int i=0 ; i < gearRatio.Length ; i++){
			if(i==4){
				gearRatio[i]=(int)((i+1)*temp_multipy+15);
			}else{
				gearRatio[i]=(int)((i+1)*temp_multipy);
			}
		}//End For
		
		topHandling=(int)(carProperties.getTopHandling(selectedCar)*1.9);
	}//End setCarPropertiesFromPreference

	private void setInitialSpeed(){
		playerCar_RigidBody.velocity=new Vector3(0,0,3);
	}//End setInitialSpeed

	/// <summary>
	/// Mathf.Lerp clamps t to 0..1, so yaw caps at 25 degrees and keeps the sign of horizontal:
	/// -0.4 gives -10. The shift blends from 4*handlingFactor at no input to topHandling at full
	/// input, times deltaTime and horizontal. After a boundary hit both values are zero, so the car
	/// holds its place.
	/// </summary>
	private void updateCarControlValues(){
		
		if(!boundaryCollided){
			
			float temp_h=horizontal;
			
			if(temp_h < 0){
				temp_h=temp_h*(-1);
			}
			
			steeringangle=Mathf.Lerp(0,25,temp_h);
			
			if(horizontal < 0){
				steeringangle=steeringangle*(-1);
			}
			
			//Handling Friction.
			handMultiplier=Mathf.Lerp(4*handlingFactor,topHandling,temp_h);
			trans_temp=Time.deltaTime*horizontal*handMultiplier;
			
		}else{
			steeringangle=0;
			trans_temp=0;
		}
	}//End updateCarControlValues

	/// <summary>
	/// Sets at most one skid flag, and only when speed is above 100 and steering goes past 0.4
	/// either way.
	/// </summary>
	private void checkTurnSkidMarks(){
		
		if(horizontal < -0.4f && currentSpeed > (100) ){
			leftTurnSkid=true;
			rightTurnSkid=false;
		}else if(horizontal > 0.4f && currentSpeed > (100)){
			rightTurnSkid=true;
			leftTurnSkid=false;
		}else{
			rightTurnSkid=false;
			leftTurnSkid=false;
		}
	}//End checkTUrnSkidMarks

	/// <summary>
	/// Each frame the body eases rotation_speed*deltaTime of the way toward a target pose. Roll
	/// follows horizontal times carBodyRotationSpeed*deltaTime and is clamped to
	/// carBodyMaximumZRotation only in the turn poses. Turning also raises the body by
	/// carBodyMaximumYPosition. Pitch comes from carXAnimation, and the gear-shift pitch uses half
	/// the roll limit.
	/// </summary>
	private void rotateCarBody(){
		
		rotation_x=0;
		rotation_z=0;
		
		inputrotationaxis_z=(carBodyRotationSpeed)*horizontal*Time.deltaTime;
		
		toPos=carBody_Transform.localPosition;

		if(carZAnimation==TURNLEFT_ANIM){
			
			toPos.y=carBody_startingPosition+carBodyMaximumYPosition;
			
			if(inputrotationaxis_z > -carBodyMaximumZRotation){
				rotation_z=inputrotationaxis_z;				
			}else{
				rotation_z=-carBodyMaximumZRotation;
			}
			
		}else if(carZAnimation==TURNRIGHT_ANIM){
			
			toPos.y=carBody_startingPosition+carBodyMaximumYPosition;
			
			if(inputrotationaxis_z < carBodyMaximumZRotation){
				rotation_z=inputrotationaxis_z;
			}else{
				rotation_z=carBodyMaximumZRotation;
			}
		}else{
			
			rotation_z=inputrotationaxis_z;
			toPos.y=carBody_startingPosition;
		}
		
		if(carXAnimation==BRAKE_ANIM){
			rotation_x=carBodyMaximumXRotation;
		}else if(carXAnimation==GEARSHIFT_ANIM){
			
			rotation_x=carBodyMaximumZRotation/2;
		}else if(carXAnimation==ACCELERATING_ANIM){
			
				rotation_x=-carBodyMaximumXRotation;
		}else{
			rotation_x=0;
		}

		// The two bikes get the opposite roll sign to cars.
		if(selectedCar=="Sports_Bike" || selectedCar=="Vintage_Bike"){
			
			rotation_z*=-1.0f;
			
		}

		// At or past either bound the body eases back to level and its resting height instead.
		if(this.transform.position.x >= rightBoundAxis || this.transform.position.x <= leftBoundAxis){

			toPos.y=carBody_startingPosition;

			carBody_Transform.rotation=Quaternion.Lerp(carBody_Transform.rotation,Quaternion.Euler(0,0,0),(Time.deltaTime*rotation_speed));
			carBody_Transform.localPosition=Vector3.Lerp(carBody_Transform.localPosition,toPos,(Time.deltaTime*rotation_speed));

		}else{

			carBody_Transform.rotation=Quaternion.Lerp(carBody_Transform.rotation,Quaternion.Euler(rotation_x,steeringangle,rotation_z),(Time.deltaTime*rotation_speed));
			carBody_Transform.localPosition=Vector3.Lerp(carBody_Transform.localPosition,toPos,(Time.deltaTime*rotation_speed));

		}

		
	}//End rotateCarBody

	/// <summary>
	/// Sets tilt limits from the CameraAngle pref, default 2: 3 gives no pitch or lift, 2 gives
	/// small ones and anything else larger ones. factor stays 0 here, so cars get a roll limit of 0
	/// and the turn poses clamp their roll to 0. The bikes get 10 degrees unless CameraAngle is 3.
	/// </summary>
	public void updateCarBodyZRotation(){
		
		int angle;
		int factor=0;
		
		if(PlayerPrefs.GetInt("CameraAngle",2)==3){		//NEAR
			
			angle=0;
			factor=0;
			
			carBodyMaximumXRotation=(0*factor);
			carBodyMaximumYPosition=(0*factor);
			
		}else if(PlayerPrefs.GetInt("CameraAngle",2)==2){		//MID
			
			angle=10;
			carBodyMaximumXRotation=1;
			carBodyMaximumYPosition=0.025f;
			
		}else{				//FAR
			
			angle=10;
			carBodyMaximumXRotation=6;
			carBodyMaximumYPosition=0.1f;
			
		}
		
		
		if(selectedCar=="Sports_Bike"){
			
			carBodyMaximumZRotation=angle;

			carBodyRotationSpeed=4000;
			carBodyMinimumRotation=0.095f;
			
			rotation_speed=10;
			
		}else if(selectedCar=="Vintage_Bike"){
			
			carBodyMaximumZRotation=angle;
			
			carBodyRotationSpeed=4000;
			carBodyMinimumRotation=0.095f;
			
			rotation_speed=10;
			
		}else{
			
			carBodyMaximumZRotation=(angle+5)*factor;
			
			carBodyRotationSpeed=4000;
			carBodyMinimumRotation=0.085f;
			
			rotation_speed=14;
			
			
		}
		
		
	}//End updateCarBodyZRotation

	/// <summary>
	/// Picks one of four cases in order. Below bottomSpeed, throttle is forced on and force blends
	/// from 7*maxTorque at rest to maxTorque at topSpeed; maxTorque 100 at speed_factor 0.1 gives
	/// 640, doubled by nitro. Braking swaps force for drag, from brakeFactor toward half of it as
	/// speed_factor*nitroBooster reaches 1. At topSpeed only low drag applies. Otherwise force
	/// blends from 3*maxTorque down to maxTorque, times vertical. The body pose then follows the
	/// final vertical.
	/// </summary>
	private void applyForce(){
		
		if(currentSpeed < bottomSpeed){
			
			vertical=1;
			
			//ONLY ApplyForce by Acceleration Factor further Speed.
			
			accel_factor=Mathf.Lerp(maxTorque*7,maxTorque,speed_factor)*vertical*nitroBooster;
			playerCar_RigidBody.AddForce(Vector3.forward*accel_factor);
			playerCar_RigidBody.drag=0.01f;
			
		}else if(vertical < 0){	//Control Deceleration
			
			//Apply Brakes Now
			
			addDragValue=Mathf.Lerp(brakeFactor,brakeFactor/2,(speed_factor*nitroBooster));
			playerCar_RigidBody.drag=addDragValue;
			
		}else if(currentSpeed >= topSpeed){
			
			playerCar_RigidBody.drag=0.01f;
			
		}else{
			
			//On Accelerating
			accel_factor=Mathf.Lerp(maxTorque*3,maxTorque,speed_factor)*vertical*nitroBooster;
			
			playerCar_RigidBody.AddForce(Vector3.forward*accel_factor);
			playerCar_RigidBody.drag=0.01f;
		}
		
		//ANIMATIONS FOR CAR BODY
		if(vertical < 0){	//Brake.
			
			moveBodyDown();
			
		}else if(vertical > 0){
			
			moveBodyUp();
			
		}else{
			
			resetBodyRotaion();
			
		}
		
	}//End ApplyForce


	/// <summary>
	/// Past either bound the car is snapped back onto it, straightened and marked boundaryCollided,
	/// so the next updateCarControlValues zeroes steering and shift. Inside the bounds the shift is
	/// applied in local space and yaw is set to steeringangle.
	/// </summary>
	private void carControls(){
		
		if((playerCar_Transform.position.x < leftBoundAxis) && horizontal <= 0){

			if(horizontal <= 0){
				horizontal=0;
			}
			
			Vector3 tempPosition=playerCar_Transform.position;
			tempPosition.x=leftBoundAxis;
			playerCar_Transform.position=tempPosition;
			
			playerCar_RigidBody.transform.eulerAngles=Vector3.zero;
			carBody_Transform.eulerAngles=Vector3.zero;
			
			steeringangle=0;

			boundaryCollided=true;

			carZAnimation=IDLE_ANIM;

		}else if((playerCar_Transform.position.x > rightBoundAxis) && horizontal >= 0){

			if(horizontal >= 0){
				horizontal=0;
			}
			
			Vector3 tempPosition=playerCar_Transform.position;
			tempPosition.x=rightBoundAxis;
			playerCar_Transform.position=tempPosition;
			
			playerCar_RigidBody.transform.eulerAngles=Vector3.zero;
			carBody_Transform.eulerAngles=Vector3.zero;
			steeringangle=0;

			boundaryCollided=true;
			
			carZAnimation=IDLE_ANIM;

		}else{

			setTurnAnimation();

			//Move Forward only
			if(!gamePaused){
				
				playerCar_Transform.Translate(new Vector3(trans_temp,0,0));
				playerCar_RigidBody.transform.rotation=Quaternion.Euler(0,steeringangle,0);
				
			}
			boundaryCollided=false;
			
		}//End IfElse
		


		// highSpeedTime adds up the time spent within 3 of topSpeed.
		if(currentSpeed >= (topSpeed-3)){
			highspeedReached=true;
			highSpeedTime=highSpeedTime+Time.deltaTime;
		}else{
			highspeedReached=false;
		}
		
	}//End carControls


	/// <summary>
	/// Shows the gear-shift pose for half a second after an upshift recorded by updateCarGear, then
	/// the accelerating pose.
	/// </summary>
	private void moveBodyUp(){

		if(gearShiftingTime > Time.realtimeSinceStartup){
			carXAnimation=GEARSHIFT_ANIM;
		}else{
			carXAnimation=ACCELERATING_ANIM;
		}
		
	}//End moveBodyUp


	private void moveBodyDown(){
		
		if(carXAnimation!=BRAKE_ANIM){
			carXAnimation=BRAKE_ANIM;
		}
			
	}//End moveBodyDown

	private void resetBodyRotaion(){
		
		if(carXAnimation!=IDLE_ANIM){
			carXAnimation=IDLE_ANIM;
		}
		
	}//End resetBodyRotaion


	private void setTurnAnimation(){
		
		if(horizontal < -0.001){
			carZAnimation=TURNLEFT_ANIM;
		}else if(horizontal > 0.001){
			carZAnimation=TURNRIGHT_ANIM;
		}else{
			carZAnimation=STRAIGHT_ANIM;
		}
		
	}//End setTurnAnimation

	private void rotateTiers(){

		frontLeft_Trans.Rotate((currentSpeed*60)*Time.deltaTime,0,0);
		frontRight_Trans.Rotate((currentSpeed*60)*Time.deltaTime,0,0);
		rearLeft_Trans.Rotate((currentSpeed*60)*Time.deltaTime,0,0);
		rearRight_Trans.Rotate((currentSpeed*60)*Time.deltaTime,0,0);

	}//End rotateTiers

	/// <summary>
	/// The gear is the index of the first threshold above currentSpeed. With thresholds 40, 80,
	/// 120, 160, 215 and speed 100, that is gear 2, bounded 80..120, so enginePitch is 0.5. At or
	/// above every threshold tempGear stays 0, and pitch is measured against the first gear.
	/// </summary>
	private void updateCarGear(){

		int tempGear=0;
		
		for(int i=0;i<gearRatio.Length;i++){
			
			if(gearRatio[i] > currentSpeed){
				tempGear=i;
				break;
			}
		}//End for
		
		//GearRatio
		if(tempGear==0){
			gearMinValue=0;
		}else{
			gearMinValue=gearRatio[tempGear-1];
		}
		
		gearMaxValue=gearRatio[tempGear];
		
		// Only a rise in gear opens the half-second shift window; downshifts do not.
		if(previousGear < tempGear){
			gearShiftingTime=Time.realtimeSinceStartup+0.5f;
		}
		
		previousGear=tempGear;

		enginePitch=((currentSpeed-gearMinValue)/(gearMaxValue-gearMinValue));

	}//End updateCarGear

	/// <summary>
	/// Every listed scheme adds the stored InputAcceleration_X offset to horizontal. Schemes 4 to 6
	/// hold vertical at 1 and replace it only with a negative brake axis.
	/// </summary>
	private void updateInputAxis(){

		switch(controller_index){
			
		case 0:		//Classic
			
			horizontal=TCKInput.GetAxis("steeringWheel",TouchControlsKit.AxisType.X)+Input.GetAxis("Horizontal")+inputAcceleration_X;
			vertical=TCKInput.GetAxis("moveJoystick",TouchControlsKit.AxisType.Y)+Input.GetAxis("Vertical");
			
			break;
		case 1:		//Titlt Steering
			
			horizontal=Input.acceleration.x+inputAcceleration_X;
			vertical=TCKInput.GetAxis("DPad_TILTING_ACCELRATION",TouchControlsKit.AxisType.Y);

			
			break;
		case 2:		//DPAD Accelerators
			
			// Arrow input is divided by 8, so a full press steers at one eighth.
			horizontal=inputAcceleration_X+(TCKInput.GetAxis("DPad_ARROW_STEER",TouchControlsKit.AxisType.X)/8);
			vertical=TCKInput.GetAxis("DPad_ARROW_ACCELRATION",TouchControlsKit.AxisType.X);
			
			break;
		case 3:		//Joystick Accel
			
			horizontal=inputAcceleration_X+TCKInput.GetAxis("Joystick",TouchControlsKit.AxisType.X);
			vertical=TCKInput.GetAxis("Joystick",TouchControlsKit.AxisType.Y);
			
			break;
		case 4:		//DPAD ACCELERATE STEERING WHEEL
			
			horizontal=inputAcceleration_X+TCKInput.GetAxis("DPad_AUTO_STEERING_WHEEL",TouchControlsKit.AxisType.X)+Input.GetAxis("Horizontal");
			
			if(TCKInput.GetAxis("DPad_AUTOSTEER_BRAKE",TouchControlsKit.AxisType.X) < 0){
				vertical=TCKInput.GetAxis("DPad_AUTOSTEER_BRAKE",TouchControlsKit.AxisType.X);
			}else{
				vertical=1;
			}
			
			break;
		case 5:		//DPAD ACCELERATE TILT STEERING
			
			horizontal=inputAcceleration_X+Input.acceleration.x;
			
			if(TCKInput.GetAxis("DPad_AUTO_TILT_BRAKE",TouchControlsKit.AxisType.X) < 0){
				vertical=TCKInput.GetAxis("DPad_AUTO_TILT_BRAKE",TouchControlsKit.AxisType.X);
			}else{
				vertical=1;
			}
			
			break;
		case 6:		//DPAD ACCELERATE ARROW STEERING
			
			
			horizontal=inputAcceleration_X+(TCKInput.GetAxis("DPad_AUTO_ARROW_STEERING",TouchControlsKit.AxisType.X)/8);
			
			if(TCKInput.GetAxis("DPad_AUTO_ARROW_BRAKE",TouchControlsKit.AxisType.X) < 0){
				vertical=TCKInput.GetAxis("DPad_AUTO_ARROW_BRAKE",TouchControlsKit.AxisType.X);
			}else{
				vertical=1;
			}
			
			break;
		default:
			
			break;
		}//End Switch
		
		
		//Check Boundary PositionBreach
		if( playerCar_Transform.position.x >= rightBoundAxis  && horizontal > 0){
			// Steering further outward while at or past a bound is cancelled.
			horizontal=0;
		}else if(playerCar_Transform.position.x <= leftBoundAxis && horizontal < 0){
			horizontal=0;
		}
		
		// Nitro burns only while held, below topSpeed and with time left; it doubles force and
		// forces throttle on. Otherwise it refills at one sixth of elapsed time until 4.9, so
		// empty to 4.9 takes about 29.4 seconds.
		nitroBar_Image.fillAmount=(nitroTime/5.0f);
		
		//Check Nitri Input.
		if(TCKInput.GetAxis("DPad_NITRO",TouchControlsKit.AxisType.X) != 0 && currentSpeed < topSpeed && nitroTime > 0){
			
			nitroTime-=Time.deltaTime;
			nitroBooster=2f;
			
			nitroAnimation_GO.SetActive(true);
			
			vertical=1;
		}else{
			nitroBooster=1f;
			nitroAnimation_GO.SetActive(false);
			
			if(nitroTime < 4.9f){
				nitroTime+=Time.deltaTime/6.0f;
			}

		}//End If Else
		
	}//End updateInputAxis

	/// <summary>
	/// A press uses the held power-up, and the shield is checked first. Collecting one power-up
	/// clears the other, so at most one is held.
	/// </summary>
	private void checkPowerUpClicked(){

		if(TCKInput.GetButtonDown("POWERUP_BUTTON")){

			//Check if power activated
			if(sheildActivated){
				
				//Shield Activated Power Up
				hideSheildImage();

			}else if(bombActivated){	//Bomb Power up Active.

				blastAllTrafficCars();
				
				bombActivated=false;
				
				hideBombImage();
				
			}//End If Else

		}//End If TCK Bar
	}//End checkPowerUpClicked

	/// <summary>
	/// Spawns an explosion at each object tagged Traffic, except those named Collider, and adds an
	/// AudioSource to each.
	/// </summary>
	private void blastAllTrafficCars(){
		
		GameObject[] trafficCars=GameObject.FindGameObjectsWithTag("Traffic");
		
		for (int i=0;i<trafficCars.Length;i++) {
			
			if(trafficCars[i].gameObject.name!="Collider"){
				//Instantiate a blast particle.
				Instantiate(bombExplosionEffect,trafficCars[i].gameObject.transform.position,Quaternion.identity);
				
				//Add AudioSource.
				trafficCars[i].AddComponent<AudioSource>();
			}
			
		}//End For
		
	}//End blastAllTrafficCars

	private void hideBombImage(){
		
		bombActivated=false;
		
		if(!sheildActivated){
			powerUp_img.sprite=emptySprite;
		}
		
	}//End HideBombImage
	
	/// <summary>
	/// Spawns the shield effect as a child at the car's origin, clears the held shield and empties
	/// the icon unless a bomb is held.
	/// </summary>
	private void hideSheildImage(){

		//Particle Effect
		GameObject tempSheild=(GameObject) Instantiate(sheildEffect, Vector3.zero, Quaternion.identity);
		tempSheild.transform.SetParent(playerCar_Transform);
		tempSheild.transform.localPosition=Vector3.zero;

		sheildActivated=false;
		
		if(!bombActivated){
			powerUp_img.sprite=emptySprite;
		}
		
	}//End hideSheildImage

	private void showSheildImage(){
		
		bombActivated=false;
		
		sheildActivated=true;
		
		powerUp_img.sprite=sheildSprite;
		
	}//End showSheildImage
	
	private void showBombImage(){
		
		bombActivated=true;
		
		sheildActivated=false;
		
		powerUp_img.sprite=explosionSprite;
		
	}//End showBombImage

	/// <summary>
	/// Power-ups are collected by trigger tag; other tags are ignored.
	/// </summary>
	private void OnTriggerEnter(Collider collider){

		if(collider.tag=="PowerUp_Bomb"){
			showBombImage();
		}else if(collider.tag=="PowerUp_Sheild"){
			showSheildImage();
		}

	}//End OntriggerEnter
	
}//End Class
