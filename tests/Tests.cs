/*
 * Tests drive the stub engine frame by frame and check a ship's velocity and rotation, GameTools
 * copy scaling, key dispatch and random picks. The scene list is static, so each test instance
 * adds another ship that keeps getting frames, and tools is created once and shared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Tests
{
    static readonly GameTools tools = new GameObject().AddComponent<GameTools>();
    readonly Rigidbody2D rb = new GameObject().AddComponent<Rigidbody2D>();

    public Tests()
    {
        rb.gameObject.AddComponent<SpaceshipController>().dashTime = 0.1f;
        // Eleven empty frames move Time.time on by 0.22 seconds, well past the 0.1 dash time.
        Frames(11);
    }

    string Frames(int count, params KeyCode[] held)
    {
        while (count-- > 0)
        {
            PlayerLoop.Frame(held);
        }
        return rb.velocity.ToString();
    }

    [Fact]
    public void ShipTurnsThenMovesAlongItsFacing()
    {
        Frames(9, KeyCode.Q);
        // The velocity is W and D, (1, 1), turned by the 90 degrees the Q frames left and scaled
        // to length 10, while rb.rotation already reads 80.
        Assert.Equal("(-7.07, 7.07)", Frames(1, KeyCode.E, KeyCode.W, KeyCode.D));
        Assert.Equal(80, rb.rotation);
    }

    [Fact]
    public void DoubleTapDashesForDashTime()
    {
        Frames(1, KeyCode.W);
        Frames(1);
        // W pressed again two frames after the first gives speed 20 after four frames (0.08
        // seconds) and 10 after eight, past the 0.1 dash time.
        Assert.Equal("(0.00, 20.00)", Frames(4, KeyCode.W));
        Assert.Equal("(0.00, 10.00)", Frames(4, KeyCode.W));
        Frames(11);
        Assert.Equal("(0.00, 10.00)", Frames(1, KeyCode.W));
    }

    [Fact]
    public void InstantiateObjectScalesCopies()
    {
        Assert.Same(tools, GameTools.MyInstance);
        (Screen.width, Screen.height) = (3960, 2160);
        RectTransform panel = new GameObject().AddComponent<RectTransform>();
        panel.sizeDelta = new Vector2(100, 50);
        Assert.Equal("(200.00, 100.00)", tools.InstantiateObject(panel.gameObject, null).GetComponent<RectTransform>().sizeDelta.ToString());
        // Only the copy is scaled, because Instantiate clones the RectTransform, so the panel
        // keeps x at 100.
        Assert.Equal(100, panel.sizeDelta.x);
        Assert.Equal(2, tools.InstantiateObject(new GameObject(), new Vector3(1, 2, 0), null).transform.position.y);
    }

    [Fact]
    public void KeyPressedActionTellsKeys()
    {
        string said = "";
        foreach (KeyCode key in new[] { KeyCode.Space, KeyCode.Q, KeyCode.Mouse0 })
        {
            Frames(1, key);
            tools.KeyPressedAction(KeyCode.Space, () => said += "+", () => said += key);
        }
        // Space calls the first action, Q the second, and Mouse0 neither.
        Assert.Equal("+Q", said);
    }

    [Fact]
    public void GetRandomElementPicksEach()
    {
        Assert.Equal(2, Enumerable.Range(0, 99).Select(i => tools.GetRandomElement([1, 2])).Distinct().Count());
    }
}
