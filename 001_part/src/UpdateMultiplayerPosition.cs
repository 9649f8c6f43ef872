/// <summary>
/// Enabled by CarControl_MyScript in online games: the car's position and rotation go out through
/// its NetworkView, and the received ones are applied.
/// </summary>
[System.Serializable]
public class UpdateMultiplayerPosition : UnityEngine.MonoBehaviour
{
    public virtual void OnSerializeNetworkView(UnityEngine.BitStream stream, UnityEngine.NetworkMessageInfo info)
    {
        UnityEngine.Vector3 position = transform.position;
        UnityEngine.Quaternion rotation = transform.rotation;
        stream.Serialize(ref position);
        stream.Serialize(ref rotation);
        if (stream.isReading)
        {
            transform.position = position;
            transform.rotation = rotation;
        }
    }
}
