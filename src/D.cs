using UnityEngine;

/// <summary>
/// Short logging helpers: Log joins its values with spaces; Plain builds a rich-text message.
/// </summary>
public static class D
{
    public static void Log(params object[] values)
    {
        Debug.Log(string.Join(" ", values));
    }

    public static Message Plain(string text)
    {
        return new Message(text);
    }

    public class Message
    {
        private readonly string _text;

        public Message(string text)
        {
            _text = text;
        }

        public Message Blue => new Message("<color=blue>" + _text + "</color>");

        public Message Bold => new Message("<b>" + _text + "</b>");

        public void Log()
        {
            Debug.Log(_text);
        }
    }
}
