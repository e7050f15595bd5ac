// A button: onClicked is raised when it is pressed and released on it.
public class ButtonLurchController : RectTransformTouch
{
}
