/*
 * Casts a zero-length 2D ray at the pointer under the main camera and sends Find (on release) or
 * FindPress (on press) to the hit collider's GameObject; objects without that method are ignored.
 */
using UnityEngine;

public class TouchHand : MonoBehaviour {

	public void CastRay()
	{
		Vector2 rayPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);

		RaycastHit2D hit = Physics2D.Raycast(rayPos,Vector2.zero , 0f);
		if(hit.collider != null)
		{
			hit.collider.gameObject.SendMessage("Find" , SendMessageOptions.DontRequireReceiver );
		}
	}

	public void CastRayDown()
	{
		Vector2 rayPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);

		RaycastHit2D hit = Physics2D.Raycast(rayPos,Vector2.zero , 0f);
		if(hit.collider != null)
		{
			hit.collider.gameObject.SendMessage("FindPress" , SendMessageOptions.DontRequireReceiver );
		}
	}
}
