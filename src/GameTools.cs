/*
 * Offers shared helpers for resolution-scaled UI spawning, single-key input checks and random list
 * picks, reached through a lazily found scene instance. Both InstantiateObject overloads multiply
 * the spawned RectTransform size by ScaleFactor, so UI prefabs authored for a 1980 by 1080 layout
 * grow or shrink with the current screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameTools : MonoBehaviour
{
    private static GameTools instance;

    public static GameTools MyInstance
    {
        get
        {
            // Unity's overloaded null check also catches a destroyed instance, so the scene is
            // searched again; if no GameTools exists, this returns null.
            if (instance == null)
            {
                instance =
                    (GameTools)
                        FindObjectOfType(typeof(GameTools));
            }

            return instance;
        }
    }

    // ===================================================================================================
    // Script meant for all the mechanisms in the entire game
    // ===================================================================================================
    #region MyTools

    public Vector2 ScaleFactor()
    {
        Vector2 calc;
        Vector2 screen;
        screen.x = Screen.width;
        screen.y = Screen.height;
        // Each axis scales on its own: a 3960 by 2160 screen gives (2, 2), and a 990 by 540 screen
        // gives (0.5, 0.5).
        calc.x = screen.x / 1980;
        calc.y = screen.y / 1080;
        return calc;
    }

    public GameObject InstantiateObject(GameObject obj, Transform parent)
    {
        GameObject calc;
        calc = Instantiate(obj, parent);
        // This overload does not check for a RectTransform, so the prefab must have one.
        calc.GetComponent<RectTransform>().sizeDelta *= ScaleFactor();
        return calc;
    }

    public GameObject InstantiateObject(GameObject obj, Vector3 position, Transform parent)
    {
        GameObject calc;
        calc = Instantiate(obj, position, Quaternion.identity, parent);
        // Non-UI objects without a RectTransform are spawned unscaled.
        if (calc.GetComponent<RectTransform>() != null)
        {
            calc.GetComponent<RectTransform>().sizeDelta *= ScaleFactor();
        }

        return calc;
    }

    public void KeyPressedAction(KeyCode keyCode, UnityAction onPressed, UnityAction onNotPressed)
    {
        // GetKeyDown is true only on the frame of the press, so this must be called every frame,
        // typically from Update.
        if (Input.GetKeyDown(keyCode))
        {
            if (onPressed != null)
            {
                onPressed.Invoke(); // Equivalent to: onPressed()
            }
        }

        else if (Input.anyKeyDown && !Input.GetKeyDown(keyCode) && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2))
        {
            if (onNotPressed != null)
            {
                onNotPressed.Invoke(); // Equivalent to: onNotPressed()
            }
        }
    }

    public T GetRandomElement<T>(List<T> list)
    {
        // The integer Random.Range excludes its upper bound, giving indices 0 to Count minus 1; an
        // empty list yields index 0 and the indexer throws.
        return list[Random.Range(0, list.Count)];
    }

    #endregion
}
