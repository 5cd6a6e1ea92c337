using UnityEngine;

// A text label.
public class MDSQYText : MonoBehaviour
{
    [SerializeField]
    private string mText = string.Empty;

    // Like a label, it holds an empty text for null.
    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public Color textColor = Color.white;
}
