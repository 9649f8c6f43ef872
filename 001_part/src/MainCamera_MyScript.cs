/// <summary>
/// The offline camera: it follows the car from a fixed offset behind it, on the road's centre
/// line. It stops at the player's death and holds still during a reset; CarControl_MyScript clears
/// stopCamera when the car is back.
/// </summary>
[System.Serializable]
public class MainCamera_MyScript : UnityEngine.MonoBehaviour
{
    public bool playerDeath;
    public bool timeTrialDeath;
    public bool stopCamera;
    public float distance = 9;
    public float height = 4;
    public float lookAtDistance = 10;
    private float CENTER_XAXIS = 52.98f;

    public virtual void LateUpdate()
    {
        if (playerDeath || timeTrialDeath)
            stopCamera = true;
        CarControl_MyScript car = CarControl_MyScript.carControl_Instance;
        if (stopCamera || (car == null))
            return;
        UnityEngine.Vector3 target = car.transform.position;
        transform.position = new UnityEngine.Vector3(CENTER_XAXIS, target.y + height, target.z - distance);
        transform.LookAt(new UnityEngine.Vector3(CENTER_XAXIS, target.y, target.z + lookAtDistance));
    }
}
