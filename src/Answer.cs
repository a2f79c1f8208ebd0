/// <summary>
/// Serializable answer option with a numeric id, display text and a visibility flag that defaults
/// to true.
/// </summary>
[System.Serializable]
public class Answer
{
    public int ID;
    public string Text;

    public bool IsVisible;

    public Answer(int _id, string _text, bool isVisible = true)
    {
        ID = _id;
        Text = _text;
        IsVisible = isVisible;
    }

}
