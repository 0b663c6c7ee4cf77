// The start: a host doing the engine's part, a line of held keys a frame.
using System;
using UnityEngine;

(Screen.width, Screen.height) = (3960, 2160);
new GameObject().AddComponent<GameTools>();
RectTransform panel = new GameObject().AddComponent<RectTransform>();
panel.sizeDelta = new Vector2(100, 50);
// At 3960 by 2160 this prints (200.00, 100.00), twice the panel's size, as the tests also assert.
Console.WriteLine(GameTools.MyInstance.InstantiateObject(panel.gameObject, null).GetComponent<RectTransform>().sizeDelta);
Rigidbody2D rb = new GameObject().AddComponent<Rigidbody2D>();
rb.gameObject.AddComponent<SpaceshipController>().dashTime = 0.1f;
for (string line; (line = Console.ReadLine()) != null;)
{
    // Each input line names the held keys, split on spaces, so an empty line is a frame with
    // nothing held, and an unknown name makes Enum.Parse throw.
    PlayerLoop.Frame(Array.ConvertAll(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), Enum.Parse<KeyCode>));
    GameTools.MyInstance.KeyPressedAction(KeyCode.Space, () => Console.Write("Fire "), null);
    Console.WriteLine($"{rb.velocity} {rb.rotation}");
}
