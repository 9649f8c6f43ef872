/*
 * Keeps a networked character in step: the owner streams position, rotation and character state,
 * and other clients store them and ease toward them.
 */
using UnityEngine;

public class NetworkCharacter : Photon.MonoBehaviour
{
	private Vector3 correctPlayerPos = Vector3.zero;

	private Quaternion correctPlayerRot = Quaternion.identity;

	private void Update()
	{
		// Remote copies close 5 × deltaTime of the gap per frame, about 8% at 60 fps, so they
		// trail smoothly.
		if (!photonView.isMine)
		{
			base.transform.position = Vector3.Lerp(base.transform.position, this.correctPlayerPos, Time.deltaTime * 5f);
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, this.correctPlayerRot, Time.deltaTime * 5f);
		}
	}

	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			// Reads below mirror this write order, so both sequences must stay matched.
			stream.SendNext(base.transform.position);
			stream.SendNext(base.transform.rotation);
			myThirdPersonController myThirdPersonController = base.GetComponent<myThirdPersonController>();
			stream.SendNext((int)myThirdPersonController._characterState);
		}
		else
		{
			this.correctPlayerPos = (Vector3)stream.ReceiveNext();
			this.correctPlayerRot = (Quaternion)stream.ReceiveNext();
			myThirdPersonController myThirdPersonController = base.GetComponent<myThirdPersonController>();
			myThirdPersonController._characterState = (CharacterState)stream.ReceiveNext();
		}
	}
}
