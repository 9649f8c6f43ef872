/*
 * Lets the player who is currently "it" tag another player by holding Fire1 over a monster object,
 * passing that object's network owner to GameLogic.
 */
using System;
using UnityEngine;

public class ClickDetector : MonoBehaviour
{
	public void Update()
	{
		if (PhotonNetwork.player.ID != GameLogic.playerWhoIsIt)
		{
			return;
		}
		// GetButton is true on every frame the button is held, so TagPlayer can fire repeatedly on
		// one target.
		if (Input.GetButton("Fire1"))
		{
			GameObject gameObject = RaycastObject(Input.mousePosition);
			if (gameObject != null && gameObject != base.gameObject && gameObject.name.Equals("monsterprefab(Clone)", StringComparison.OrdinalIgnoreCase))
			{
				PhotonView component = gameObject.transform.root.GetComponent<PhotonView>();
				GameLogic.TagPlayer(component.owner.ID);
			}
		}
	}

	private GameObject RaycastObject(Vector2 screenPos)
	{
		Camera main = Camera.main;
		RaycastHit raycastHit;
		if (Physics.Raycast(main.ScreenPointToRay(screenPos), out raycastHit, 200f))
		{
			return raycastHit.collider.gameObject;
		}
		return null;
	}
}
