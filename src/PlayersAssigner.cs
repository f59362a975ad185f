/*
 * At scene start, numbers the two players 1 and 2, then calls SetController, which reads that
 * number, so the order matters. Gives each player its camera and removes player 2's camera
 * AudioListener, leaving player 1's camera to carry audio.
 */
using UnityEngine;

public class PlayersAssigner : MonoBehaviour
{

    [SerializeField]
    GameObject m_player1;
    [SerializeField]
    GameObject m_player2;

    [SerializeField]
    Camera m_player1Camera;
    [SerializeField]
    Camera m_player2Camera;

    // Use this for initialization
    void Start()
    {
        m_player1.GetComponent<PlayerCharacter>().m_playerNumber = 1;
        m_player2.GetComponent<PlayerCharacter>().m_playerNumber = 2;

        m_player1.GetComponent<PlayerInputController>().SetController();
        m_player2.GetComponent<PlayerInputController>().SetController();

        m_player1.GetComponent<PlayerCharacter>().playerCamera = m_player1Camera;
        m_player2.GetComponent<PlayerCharacter>().playerCamera = m_player2Camera;

        Destroy(m_player2Camera.GetComponent<AudioListener>());
    }
}
