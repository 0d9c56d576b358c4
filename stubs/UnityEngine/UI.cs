// Stand-in for Unity's UI: a text, and a button that the host presses.
namespace UnityEngine.UI;

public class Text : Behaviour
{
	public string text = "";
}

public class Button : Behaviour
{
	public System.Action onClick;
}
