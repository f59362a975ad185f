/*
 * Singleton found lazily in the scene that tracks open menus in the order they were added. Menus
 * register and unregister themselves, and Escape calls Back on the most recently added one. A
 * static helper reports whether the mouse is over any UI.
 */
using UnityEngine;
using System.Collections.Generic;

using EventSystem = UnityEngine.EventSystems.EventSystem;
using PointerEventData = UnityEngine.EventSystems.PointerEventData;
using RaycastResult = UnityEngine.EventSystems.RaycastResult;

public class UIController : MonoBehaviour {

    static UIController _instance;

    private List<AbstractMenu> _currentMenus = new List<AbstractMenu>();

    public static UIController Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found once and cached. FindObjectOfType returns null when none exists.
                _instance = FindObjectOfType<UIController>();
            }

            return _instance;
        }
    }

    public void AddActiveUI(AbstractMenu menu)
    {
        // Duplicates are ignored, so re-adding an open menu does not move it to the top.
        if (!_currentMenus.Contains(menu))
        {
            _currentMenus.Add(menu);
        }
    }

    public void RemoveActiveUI(AbstractMenu menu)
    {
        // Removing a menu that is not listed does nothing.
        _currentMenus.Remove(menu);
    }

	// Update is called once per frame
	void Update () {
        
        ManageBackButton();
	}

    void ManageBackButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_currentMenus.Count > 0)
            {
                // The last entry is the most recently added menu.
                AbstractMenu menu = _currentMenus[_currentMenus.Count - 1];
                menu.Back();
            }
        }
    }

    /// <summary>
    /// Raycasts every EventSystem raycaster at the mouse position. Returns true on any hit, and
    /// relies on EventSystem.current being set.
    /// </summary>
    public static bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

}
