/*
 * Paints the car body and switches the brake-light material and light shaft to follow the local
 * car's braking. Start caches whether the controller's photon view is locally owned. The local car
 * takes its saved paint index for the selected car name, while a remote car gets a random paint.
 * Update runs brake checks only for the local car and reads the controller's vertical axis, where
 * a negative value means braking.
 */
using UnityEngine;

public class showBrakeLightsOnApply_Online : MonoBehaviour {

    public Material brakeON;
    public Material brakeOFF;
    bool brakeLights;
    public Material[] carPaints;
    public Renderer carBody_Renderer,carBodyTemp_Renderer, carBrakes_Renderer;
    public GameObject brakeLightShaft_GO;
    public VehicleController_OnlineScript vehicleControl_script;
    bool myPhoton;
	// Use this for initialization
	void Start () {
        myPhoton = vehicleControl_script.myPhotonView.isMine;
        setBodyPaint();
	}
	
	// Update is called once per frame
	void Update () {
	    if(myPhoton)
        {
            checkBrakeLight();
        }
	}

    void setBodyPaint() {
        string selectedCar;
        int paintIndex;
        if (myPhoton)
        {
            selectedCar = PlayerPrefs.GetString("SelectedCar", "Shelby_GT500KR_Pro_Touring");
            // The saved index must lie within carPaints, because it indexes the array directly.
            paintIndex = PlayerPrefs.GetInt(selectedCar + "_color", 0);
        }
        else
        {
            paintIndex = Random.Range(0, carPaints.Length);
        }
        carBody_Renderer.material = carPaints[paintIndex];
        carBodyTemp_Renderer.material = carPaints[paintIndex];
    }

    void checkBrakeLight()
    {
        // Materials change only when the braking state flips, not on every frame.
        if(carBrakes_Renderer!= null && brakeLights != (vehicleControl_script.vertical < 0f))
        {
            brakeLights = vehicleControl_script.vertical < 0f;
            if (brakeLights)
            {
                carBrakes_Renderer.material = brakeON;
                brakeLightShaft_GO.SetActive(true);
            }
            else
            {
                carBrakes_Renderer.material = brakeOFF; 
                brakeLightShaft_GO.SetActive(false);
            }
        }
    }
}
