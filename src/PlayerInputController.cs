/*
 * Turns one player's stick and buttons into PlayerCharacter calls each frame, and moves the body
 * in FixedUpdate. SetController must run before the first Update: it caches the character and
 * takes its player number, which forms axis names such as "Horizontal1" and joystick button names.
 * Player 1 also uses R, T, F and G, and player 2 uses O, P, K and L. Input is not read while the
 * game-over menu is shown or the character is locked.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour
{
    public float m_speed;

    /// <summary>
    /// Copied from PlayerCharacter.m_playerNumber by SetController.
    /// </summary>
    private int m_joystickNumber;
    private PlayerCharacter m_playerCharacter;

    private Vector2 m_input;

    private Vector2 m_lastPosition;

    public void SetController()
    {
        m_playerCharacter = GetComponent<PlayerCharacter>();
        m_joystickNumber = m_playerCharacter.m_playerNumber;
    }

    private void Update()
    {
        if (FindObjectOfType<GameOverMenu>().IsVisible || GetComponent<PlayerCharacter>().Locked)
        {
            return;
        }

        m_input = Vector3.zero;

        // Dead zone: magnitudes under 0.4 count as zero. Above it, length is remapped so 0.4
        // becomes 0 and 1 stays 1. For example, a raw 0.7 becomes (0.7-0.4)/0.6 = 0.5 in the same
        // direction. Min caps diagonals at 1.
        float deadZone = 0.4f;
        m_input = new Vector2(Input.GetAxis("Horizontal" + m_joystickNumber), Input.GetAxis("Vertical" + m_joystickNumber));
        if (m_input.magnitude < deadZone)
        {
            m_input = Vector2.zero;
        }
        else
        {
            m_input = m_input.normalized * ((Mathf.Min(m_input.magnitude, 1.0f) - deadZone) / (1 - deadZone));
        }

        // Facing changes only while the stick is pushed, so the character keeps its last heading.
        if (m_input != Vector2.zero)
        {
            m_playerCharacter.LookFoward(m_input);
        }

        // USE ITEM
        if (Input.GetKeyDown("joystick " + m_joystickNumber + " button 0") || (Input.GetKeyDown(KeyCode.R) && m_joystickNumber == 1) || (Input.GetKeyDown(KeyCode.O) && m_joystickNumber == 2))
        {
            // The button-down starts using the item, and the matching button-up below stops it.
            m_playerCharacter.UseItem(0);
        }

        if (Input.GetKeyDown("joystick " + m_joystickNumber + " button 1") || (Input.GetKeyDown(KeyCode.T) && m_joystickNumber == 1) || (Input.GetKeyDown(KeyCode.P) && m_joystickNumber == 2))
        {
            m_playerCharacter.UseItem(1);
        }

        //STOP USING ITEM
        if (Input.GetKeyUp("joystick " + m_joystickNumber + " button 0") || (Input.GetKeyUp(KeyCode.R) && m_joystickNumber == 1) || (Input.GetKeyUp(KeyCode.O) && m_joystickNumber == 2))
        {
            m_playerCharacter.StopUsingItem(0);
        }

        if (Input.GetKeyUp("joystick " + m_joystickNumber + " button 1") || (Input.GetKeyUp(KeyCode.T) && m_joystickNumber == 1) || (Input.GetKeyUp(KeyCode.P) && m_joystickNumber == 2))
        {
            m_playerCharacter.StopUsingItem(1);
        }

        //SWITCH ITEM
        if (Input.GetKeyDown("joystick " + m_joystickNumber + " button 2") || (Input.GetKeyDown(KeyCode.F) && m_joystickNumber == 1) || (Input.GetKeyDown(KeyCode.K) && m_joystickNumber == 2))
        {
            // Buttons 2 and 3 request a transfer of slot 0 or slot 1.
            m_playerCharacter.SwitchItem(0);
        }
        if (Input.GetKeyDown("joystick " + m_joystickNumber + " button 3") || (Input.GetKeyDown(KeyCode.G) && m_joystickNumber == 1) || (Input.GetKeyDown(KeyCode.L) && m_joystickNumber == 2))
        {
            m_playerCharacter.SwitchItem(1);
        }


    }

    private void FixedUpdate()
    {
        // Once health hits zero, speed is set to zero and is never restored here, so the body
        // stays put.
        if(m_playerCharacter.m_currentHealth <= 0)
        {
            m_speed = 0;
        }

        // The stored position from the previous step is compared with the current one, so the
        // value reflects actual movement after collisions.
        m_playerCharacter.CharacterRunning((m_lastPosition - m_playerCharacter.PlayerBody.position).magnitude);

        // Displacement per step is input × speed × fixedDeltaTime.
        m_playerCharacter.PlayerBody.MovePosition(m_playerCharacter.PlayerBody.position + m_input * m_speed * Time.fixedDeltaTime);
        m_lastPosition = m_playerCharacter.PlayerBody.position;
    }
}
