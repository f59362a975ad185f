/*
 * Floor switch that counts player colliders inside its trigger. It is pressed while at least one
 * remains. Each frame it copies that state to the linked TogglableObject and eases its light
 * sprite toward full or zero alpha.
 */
using UnityEngine;

public class PressurePlate : MonoBehaviour
{
	public TogglableObject TogglableObject;

	public SpriteRenderer SpriteLight;

    private bool _isPressed = false;
    // Player colliders standing on the plate.
    private int _playersOn = 0;
    public bool IsPressed
    {
        get { return _isPressed; }
        set { _isPressed = value; }
    }

    void Update()
    {
        // TogglableObject is optional; the light still updates without one.
        if( TogglableObject != null )
        {
            TogglableObject.IsOn = _isPressed;
        }

		float targetAlpha = IsPressed ? 1 : 0;
		// Moves 5×deltaTime of the remaining gap per frame; at 60 fps that is about 8% closer each
		// frame.
		float alpha = Mathf.Lerp(SpriteLight.color.a, targetAlpha, Time.deltaTime*5);
		SpriteLight.color = new Color(1,1,1,alpha);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col && col.GetComponentInParent<PlayerCharacter>())
        {
            // Each player collider counts, so a player with two colliders must move both off the
            // plate to release it.
            _playersOn++;
            IsPressed = true;

            SoundManager.Instance.PlaySound("PressurePlatePressed");
        }
    }

    /// <summary>
    /// The plate is released when the last player collider on it leaves.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col && col.GetComponentInParent<PlayerCharacter>())
        {
            _playersOn--;
            IsPressed = _playersOn > 0;
        }
    }
}
