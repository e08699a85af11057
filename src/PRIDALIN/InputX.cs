using UnityEngine;

namespace PRIDALIN
{
/// <summary>
/// Input for the game's own screens: passes Input through while MyInput.XInput is true and gives
/// no input while a promotion popup has turned it off.
/// </summary>
public static class InputX
{
    private static readonly Touch[] NoTouches = new Touch[0];

    public static Touch[] touches
    {
        get { return MyInput.XInput ? Input.touches : NoTouches; }
    }

    public static int touchCount
    {
        get { return MyInput.XInput ? Input.touchCount : 0; }
    }

    public static Vector3 mousePosition
    {
        get { return MyInput.XInput ? Input.mousePosition : Vector3.zero; }
    }

    public static bool GetMouseButtonDown(int button)
    {
        return MyInput.XInput && Input.GetMouseButtonDown(button);
    }

    public static bool GetKey(KeyCode key)
    {
        return MyInput.XInput && Input.GetKey(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return MyInput.XInput && Input.GetKeyDown(key);
    }
}
}
