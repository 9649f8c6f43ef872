/// <summary>
/// The offline OneOnOne opponent: it pushes itself forward with maxActualTorque on every physics
/// step while its speed, measured as CarControl_MyScript measures it, is under topSpeed.
/// </summary>
[System.Serializable]
public class OpponentCar_MyScript : UnityEngine.MonoBehaviour
{
    public float topSpeed;
    public float maxActualTorque;
    private UnityEngine.Rigidbody opponentCar_RigidBody;

    public virtual void Awake()
    {
        opponentCar_RigidBody = GetComponent<UnityEngine.Rigidbody>();
    }

    public virtual void FixedUpdate()
    {
        if ((opponentCar_RigidBody.velocity.magnitude * 2.2f) < topSpeed)
            opponentCar_RigidBody.AddForce(UnityEngine.Vector3.forward * maxActualTorque);
    }
}
