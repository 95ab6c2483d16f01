// Stand-in for EasyTouch's EasyButton: the button events the scripts listen to, and the touch screen's side
// that raises them for a named button.
public class EasyButton
{
    public delegate void ButtonDownHandler(string buttonName);

    public delegate void ButtonPressHandler(string buttonName);

    public delegate void ButtonUpHandler(string buttonName);

    public static event ButtonDownHandler On_ButtonDown;

    public static event ButtonPressHandler On_ButtonPress;

    public static event ButtonUpHandler On_ButtonUp;

    // A finger goes down on the button.
    public static void Down(string buttonName)
    {
        On_ButtonDown?.Invoke(buttonName);
    }

    // The finger stays on the button: once a frame.
    public static void Press(string buttonName)
    {
        On_ButtonPress?.Invoke(buttonName);
    }

    // The finger leaves the button.
    public static void Up(string buttonName)
    {
        On_ButtonUp?.Invoke(buttonName);
    }
}
