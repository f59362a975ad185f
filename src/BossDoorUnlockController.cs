/*
 * Opens every listed door once all pressure plates are pressed, checking each frame until that
 * happens. It can also close the doors and switch each player character to its solo camera.
 */
using UnityEngine;

public class BossDoorUnlockController : MonoBehaviour
{
    public PressurePlate[] PressurePlates;

    public Door[] Doors;

    bool _opened;

    private void Start()
    {

    }

    void Update()
    {
        // Once the doors have opened, this check is skipped for good, so a plate released later
        // never changes the doors from here.
        if (!_opened)
        {
            bool opened = true;

            foreach (var plate in PressurePlates)
            {
                if (plate.IsPressed == false)
                {
                    opened = false;
                }
            }

            if (opened)
            {
                _opened = true;

                foreach (var door in Doors)
                {
                    door.IsOn = true;
                }
            }
        }
    }

    public void CloseDoors()
    {
        foreach (var door in Doors)
        {
            door.IsOn = false;
        }

        PlayerCharacter[] playerCharacters = FindObjectsOfType<PlayerCharacter>();

        foreach (var character in playerCharacters)
        {
            character.SwitchToSoloCamera();
        }
    }
}
