using UnityEngine;

/// <summary>
/// Fits texts to the width of the collider on their TextMesh's object.
/// </summary>
public class TextManager
{
    /// <summary>
    /// Breaks the text at spaces into lines no wider than the BoxCollider, a character being
    /// characterSize wide, and sets it on the TextMesh.
    /// </summary>
    public static void GetTextToMatchCollider(string text, TextMesh textMesh)
    {
        float width = textMesh.GetComponent<BoxCollider>().size.x;
        string fitted = "";
        string line = "";
        foreach (string word in text.Split(' '))
        {
            if (line != "" && (line.Length + 1 + word.Length) * textMesh.characterSize > width)
            {
                fitted += line + "\n";
                line = word;
            }
            else
                line = line == "" ? word : line + " " + word;
        }
        textMesh.text = fitted + line;
    }
}
