using UnityEngine;

/// <summary>
/// Types a paragraph into the UILabel on this object, a few characters each frame. The text the
/// label holds when the scene starts is the first paragraph, which StartTyping begins.
/// </summary>
public class Teletype : MonoBehaviour
{
    public enum TypingStatus
    {
        WaitingToStart,
        Typing,
        Finished
    }

    public int CharactersPerFrame = 2;

    private UILabel label;
    private string paragraph = string.Empty;
    private int typedLength;
    private TypingStatus typingMode = TypingStatus.WaitingToStart;

    public TypingStatus TypingMode
    {
        get { return typingMode; }
    }

    private void Awake()
    {
        label = GetComponent<UILabel>();
        paragraph = label.text;
        label.text = string.Empty;
    }

    private void Update()
    {
        if (typingMode != TypingStatus.Typing) { return; }

        typedLength = System.Math.Min(typedLength + CharactersPerFrame, paragraph.Length);
        label.text = paragraph.Substring(0, typedLength);
        if (typedLength == paragraph.Length)
        {
            typingMode = TypingStatus.Finished;
        }
    }

    public void StartTyping()
    {
        typedLength = 0;
        typingMode = TypingStatus.Typing;
    }

    /// <summary>
    /// Replaces the paragraph; it waits for StartTyping unless startTyping is true.
    /// </summary>
    public void NewParagraph(string text, bool startTyping)
    {
        ClearText();
        paragraph = text;
        if (startTyping)
        {
            StartTyping();
        }
    }

    public void ClearText()
    {
        paragraph = string.Empty;
        typedLength = 0;
        label.text = string.Empty;
        typingMode = TypingStatus.WaitingToStart;
    }
}
