/*
 * Drives the race camera in LateUpdate so that it follows the object tagged "Car" from one of
 * three camera modes. The mode is read from PlayerPrefs and cycled by changeCameraAngle, and the
 * per-car offsets come from the saved car name. Start and findPlayerCarGameObject locate the car,
 * then updateCameraValues sets a starting pose plus the distance, height and padding that
 * LateUpdate uses every frame. Once either win flag on the vehicle script turns true, the camera
 * stops following and glides 35 units along z at a speed that ignores Time.timeScale.
 */
using UnityEngine;

public class MainCamera_OnlineScript : MonoBehaviour {

	Transform target;
	private float distance = 10.0f;
	private float height = 5.0f;
	private float heightDamping = 2.0f;
	private float rotationDamping = 3.0f;
	private float damping = 6.0f;
	private bool smooth = true;
	/// <summary>
	/// Fixed world x of the track centre; modes 1 and 2 place the camera relative to it rather than
	/// to the car's own x.
	/// </summary>
	private float CENTER_XAXIS = 52.98f;	
	private int lookAtDistance;
	private Vector3 lookAtVector;
	/// <summary>
	/// Vector3.zero means no glide is pending; any other value is the point the camera slides to
	/// after the race ends.
	/// </summary>
	private Vector3 endpoint = Vector3.zero;
	private int cameraAngle = 1;
	private GameObject car_GO;
	/// <summary>
	/// Latches true on the first frame a win flag is seen, so the endpoint is captured only once
	/// and following stops for good.
	/// </summary>
	private bool stopCamera;
	private Vector3 rotationVector;
	private Vector3 targetPosition;
	public float cameraXaxisPadding;
	private VehicleController_OnlineScript vehicleOnlineScript;

	private string carName;
//======================================
	void Start () 
	{
		// The car name selects the distance, height and padding offsets used in mode 3; unknown
		// names fall through to 0 in those lookups.
		carName = PlayerPrefs.GetString("SelectedCar", "Shelby_GT500KR_Pro_Touring");

		Debug.Log("CarName="+carName);
		
		// Defaults to mode 2 when no angle has been saved.
		cameraAngle  = (int) PlayerPrefs.GetInt("CameraAngle",2);
		findPlayerCarGameObject();
		stopCamera = false;
		
	}
//======================================
	void findPlayerCarGameObject()
	{
		// The car may not exist yet on the first frame, so LateUpdate calls this again every frame
		// until one is found.
		car_GO = GameObject.FindGameObjectWithTag("Car") as GameObject;
		if(car_GO != null)
		{
			target = car_GO.gameObject.transform;
			vehicleOnlineScript = car_GO.GetComponent<VehicleController_OnlineScript>();
			// Only runs once a car is found, because updateCameraValues needs both target and
			// vehicleOnlineScript.
			updateCameraValues();
		}
	}

//======================================
	void LateUpdate () 
	{
if( car_GO == null)
{
	findPlayerCarGameObject();
}
else
{
// On the first frame either side has won, capture a point 35 units ahead in z of the current
// camera position for the end-of-race glide.
if( (vehicleOnlineScript.playerWon == true) || (vehicleOnlineScript.opponentWon == true) )
{

if(stopCamera == false)
{
stopCamera = true;
endpoint = transform.position;
endpoint.z = endpoint.z + 35.0f;
}
}
if(stopCamera == false)
{
// Yaw is eased toward the car's heading while height snaps to it at once, so only turning is
// smoothed.
float wantedRotationAngle = target.eulerAngles.y;		
float wantedHeight = target.position.y + height; 
		 
float currentRotationAngle = transform.eulerAngles.y; 
float currentHeight = transform.position.y; 
		 
// The step is rotationDamping × deltaTime; at 60 fps that is 3 × 1/60 = 0.05, so the camera covers
// 5% of the remaining angle each frame.
currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime); 
currentHeight = wantedHeight;  
		
Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0); 
		
Vector3 lookatvec = target.position;				
Vector3 newvect = target.position;		
		
newvect.x = CENTER_XAXIS;	
// Pulls the camera back along the car's heading by distance; a negative distance from the mode 3
// table moves it forward instead.
newvect -= currentRotation * Vector3.forward * distance; 
newvect.y = currentHeight; 

lookatvec.z = lookatvec.z + lookAtDistance;
		
if(cameraAngle == 2)
{
	// Places the camera halfway between the track centre and the car; with the centre at 52.98 and
	// the car at x = 50.98 this gives 52.98 − 2/2 = 51.98.
	newvect.x = (CENTER_XAXIS) - ((CENTER_XAXIS - car_GO.transform.position.x)/2);
	// Uses the camera's x from before this frame's move, so the aim point trails one frame behind
	// the sideways position.
	lookatvec.x = transform.position.x;
}
else if(cameraAngle == 3)
{
	// Works out to car x minus padding; with the car at x = 50 and padding 0.4 the camera sits at
	// 49.6.
	newvect.x = (CENTER_XAXIS) - (CENTER_XAXIS - car_GO.transform.position.x) - cameraXaxisPadding;
	lookatvec.x = transform.position.x;
}
else
{
	newvect.x = CENTER_XAXIS;
	lookatvec.x = CENTER_XAXIS;
}
		
lookAtVector = lookatvec;
transform.position = newvect; 
transform.LookAt(lookAtVector); 
// Clearing endpoint here stops any glide while the camera is still following.
endpoint = Vector3.zero;
stopCamera = false;
}
}
	if(endpoint != Vector3.zero){
		if(transform.position != endpoint){
			// Uses unscaled time, so the glide runs at 30 units per real second even when the game
			// is paused with timeScale 0.
			transform.position = Vector3.MoveTowards(transform.position, endpoint, 30 * Time.unscaledDeltaTime);
		}
	}
}


/*give the camera angle*/
	public void changeCameraAngle()
	{
		// Cycles 1 → 2 → 3 → 1 based on the saved value, not the field; any value other than 1 or
		// 2 also leads back to 1.
		if((int)PlayerPrefs.GetInt("CameraAngle",2) == 2)
		{
			PlayerPrefs.SetInt("CameraAngle",3);
			cameraAngle = 3;
		}
		else if((int)PlayerPrefs.GetInt("CameraAngle",2) == 1)
		{
			PlayerPrefs.SetInt("CameraAngle",2);
			cameraAngle = 2;
		}
		else
		{
			PlayerPrefs.SetInt("CameraAngle",1);
			cameraAngle = 1;
		}
		// Applies the new mode at once and saves it, so the next scene load starts in the same
		// mode.
		updateCameraValues();
	}

	/// <summary>
	/// Sets the follow parameters for the current mode and snaps the camera to a start pose 15
	/// units up and 18 units behind the car, with its own pitch. LateUpdate then overwrites the
	/// position and aim each frame while following. Modes 1 and 2 show the main body, while mode 3
	/// shows the temporary body with a 0.1 near clip plane and per-car values.
	/// </summary>
	void updateCameraValues()
	{
		Vector3 p = transform.position;
	    Vector3 r = transform.eulerAngles;
        if(cameraAngle == 1)
		{
		//bonnet mode show)
		vehicleOnlineScript.showMainBody();
			/* look distance */
			lookAtDistance = 10;
			/* camera distance from the car(camera will be look at car in south west influence angle) */
			distance =  12.38f;
			/* camera height */
			height  = 12f;
			// Starting pose only; LateUpdate replaces y with target height plus height on the next
			// frame.
			p.y = 15f;
			p.z = target.position.z - 18f;
	        r.x = 30.08419f;
			transform.position = p;
	        transform.eulerAngles = r;
			/* look distance */
			lookAtVector.z = (target.position.z + lookAtDistance);
			Camera.main.fieldOfView = 47;
			
			//Camera near to near field (it will show the details of near track on screen). high value slower but detailed view 
			Camera.main.near = 1.5f;
			// Padding only affects mode 3 in LateUpdate, so modes 1 and 2 zero it.
			cameraXaxisPadding = 0f;
		}
		else if(cameraAngle == 2)
		{
			
			//bonnet mode show)
		vehicleOnlineScript.showMainBody();
			/* look distance */
			lookAtDistance = 10;
			/* camera distance from the car(camera will be look at car in south west influence angle) */
			distance = 9.6f;
			height = 5.06f;
		    p.y = 15f;
			p.z = target.position.z - 18f;
	        r.x = 14.475f;
			transform.position = p;
	        transform.eulerAngles = r;
			/* look distance */
			lookAtVector.z = (target.position.z + lookAtDistance);
			Camera.main.fieldOfView = 47;
			
			
			//Camera near to near field (it will show the details of near track on screen). high value slower but detailed view 
			Camera.main.near = 1.5f;
			cameraXaxisPadding = 0f;
		}
		else
		{
			//bonnet mode hide)
		vehicleOnlineScript.showTempBody();
			/* look distance */
			lookAtDistance = 10;
			/* camera distance from the car(camera will be look at car in south west influence angle) */
			distance =  getCameraDistance();
			height = getCameraHeight();
		    p.y = 15f;
			p.z = target.position.z - 18f;
	        r.x = 14.475f;
			transform.position = p;
	        transform.eulerAngles = r;
			/* look distance */
			lookAtVector.z = (target.position.z + lookAtDistance);
			Camera.main.fieldOfView = 47f;
			
			//Camera near to near field (it will show the details of near track on screen). high value slower but detailed view 
			Camera.main.near = 0.1f;
			// Mode 3 is the only mode that reads cameraXaxisPadding.
			cameraXaxisPadding = getCameraPadding();
		}
	}

	/// <summary>
	/// The two bike names get no sideways shift, one name gets −0.19, and every other name,
	/// including unknown ones, gets 0.4.
	/// </summary>
	float getCameraPadding()
	{
		if(carName == "Vintage_Bike" || carName == "Sports_Bike")
			return 0f;
		else if (carName == "Formula1")
			return -0.19f;
		else
			return 0.4f;
	}

/* Camera distance*/
	float getCameraDistance()
	{
		// Per-car distance for mode 3; these small values keep the camera close to the car's own
		// position, and unknown names return 0.
		if(carName == "Buick_GNX")
		{
			return 0.4f;
		}
		else if(carName == "Shelby_GT500KR_Pro_Touring")
		{
			return 0.24f;
		}
		else if (carName == "Dodge_Ram_SRT10")
		{
			return -0.29f;
		}
		else if(carName == "Renault_ClioSport_V6")
		{
			return -0.13f;
		}
		else if(carName == "Jeep_Wrangler_Rubicon")
		{
			return 0.4f;
		}
		else if (carName == "Fiat_500_Abarth")
		{
			return -0.1f;
		}
		else if(carName == "Ceptre_ZZ650")
		{
			return 0.42f;
		}
		else if(carName == "Dodge_Ram_Offroad")
		{
			return -0.47f;
		}
		else if (carName == "Cenzo_CR200")
		{
			return 0.21f;
		}
		else if(carName == "Mitsubishi_Evolution")
		{
			return 0.21f;
		}
		else if(carName == "Nissan_GTR")
		{
			return -0.12f;
		}
		else if (carName == "Dodge_Charger")
		{
			return 0.275f;
		}
		else if(carName == "VW_Golf")
		{
			return -0.22f;
		}
		else if(carName == "Vintage_Bike")
		{
			return -0.05f;
		}
		else if (carName == "Hummer_H1_Alpha")
		{
			return -0.1f;
		}
		else if(carName == "Chevrolet_Camaro_ZLR")
		{
			return 0.13f;
		}
		else if(carName == "Chevrolet_Corvette_ZR1")
		{
			return 0.09f;
		}
		else if (carName == "Toyota_GT86")
		{
			return 0.2f;
		}
		else if(carName == "BMW_Z4")
		{
			return 0.3f;
		}
		else if(carName == "Nissan_370Z")
		{
			return 0.19f;
		}
		else if (carName == "BMW_X5")
		{
			return -0.2f;
		}
		else if(carName == "Zonvord_SS500")
		{
			return 0.4f;
		}
		else if(carName == "BMW_M6")
		{
			return -0.12f;
		}
		else if (carName == "Range_Rover")
		{
			return -0.17f;
		}
		else if(carName == "Dodge_Viper_ACR")
		{
			return 0.54f;
		}
		else if(carName == "Sports_Bike")
		{
			return -0.39f;
		}
		else if (carName == "Maserati_Granturismo")
		{
			return -0.1f;
		}
		else if(carName == "Audi_R8_V10")
		{
			return -0.1f;
		}
		else if(carName == "Lamborghini_Reventon")
		{
			return -0.5f;
		}
		else if (carName == "Koenigsegg_Agera")
		{
			return -0.07f;
		}
		else if(carName == "McLaren_MP4_12C")
		{
			return -0.31f;
		}
		else if(carName == "Bugatti")
		{
			return -0.46f;
		}
		else if (carName == "Formula1")
		{
			return -0.14f;
		}
		else
		{
			return 0f;
		}
	}
/*Camera height from the ground*/
	float getCameraHeight()
	{
		// Per-car height above the car for mode 3; an unknown name returns 0, which puts the
		// camera at the car's own y.
		if(carName == "Buick_GNX")
		{
			return 1.3f;
		}
		else if(carName == "Shelby_GT500KR_Pro_Touring")
		{
			return 1.26f;
		}
		else if (carName == "Dodge_Ram_SRT10")
		{
			return 1.75f;
		}
		else if(carName == "Renault_ClioSport_V6")
		{
			return 1.21f;
		}
		else if(carName == "Jeep_Wrangler_Rubicon")
		{
			return 1.82f;
		}
		else if (carName == "Fiat_500_Abarth")
		{
			return 1.22f;
		}
		else if(carName == "Ceptre_ZZ650")
		{
			return 1.3f;
		}
		else if(carName == "Dodge_Ram_Offroad")
		{
			return 1.92f;
		}
		else if (carName == "Cenzo_CR200")
		{
			return 1.30f;
		}
		else if(carName == "Mitsubishi_Evolution")
		{
			return 1.34f;
		}
		else if(carName == "Nissan_GTR")
		{
			return 1.21f;
		}
		else if (carName == "Dodge_Charger")
		{
			return 1.30f;
		}
		else if(carName == "VW_Golf")
		{
			return 1.25f;
		}
		else if(carName == "Vintage_Bike")
		{
			return 1.57f;
		}
		else if (carName == "Hummer_H1_Alpha")
		{
			return 1.75f;
		}
		else if(carName == "Chevrolet_Camaro_ZLR")
		{
			return 1.35f;
		}
		else if(carName == "Chevrolet_Corvette_ZR1")
		{
			return 1.08f;
		}
		else if (carName == "Toyota_GT86")
		{
			return 1.21f;
		}
		else if(carName == "BMW_Z4")
		{
			return 1.1f;
		}
		else if(carName == "Nissan_370Z")
		{
			return 1.3f;
		}
		else if (carName == "BMW_X5")
		{
			return 1.6f;
		}
		else if(carName == "Zonvord_SS500")
		{
			return 1.15f;
		}
		else if(carName == "BMW_M6")
		{
			return 1.15f;
		}
		else if (carName == "Range_Rover")
		{
			return 1.7f;
		}
		else if(carName == "Dodge_Viper_ACR")
		{
			return 1.19f;
		}
		else if(carName == "Sports_Bike")
		{
			return 1.6f;
		}
		else if (carName == "Maserati_Granturismo")
		{
			return 1.25f;
		}
		else if(carName == "Audi_R8_V10")
		{
			return 1.175f;
		}
		else if(carName == "Lamborghini_Reventon")
		{
			return 1.05f;
		}
		else if (carName == "Koenigsegg_Agera")
		{
			return 1.09f;
		}
		else if(carName == "McLaren_MP4_12C")
		{
			return 1.0f;
		}
		else if(carName == "Bugatti")
		{
			return 1.2f;
		}
		else if (carName == "Formula1")
		{
			return 1.02f;
		}
		else
		{
			return 0f;
		}
	}

}
