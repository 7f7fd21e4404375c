using System.Collections.Generic;

/// <summary>
/// One dialog cell split into its items, in order. Items are separated by '|', and an item is
/// "type#image#text": type "msg" (a speaker's portrait and words), "guide_image" or "help_image"
/// (a picture and its caption). An index out of range reads as an empty string.
/// </summary>
public class DialogItem
{
    private List<string[]> items = new List<string[]>();

    public DialogItem(string content)
    {
        if (string.IsNullOrEmpty(content))
            return;
        string[] parts = content.Split('|');
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].Length == 0)
                continue;
            // The text is the rest of the item, so it may hold '#' itself.
            items.Add(parts[i].Split(new char[] { '#' }, 3));
        }
    }

    public int Count
    {
        get { return items.Count; }
    }

    public string getTypeById(int i)
    {
        return Field(i, 0);
    }

    public string getImageById(int i)
    {
        return Field(i, 1);
    }

    public string getContentById(int i)
    {
        return Field(i, 2);
    }

    private string Field(int i, int field)
    {
        if (i < 0 || i >= items.Count || field >= items[i].Length)
            return string.Empty;
        return items[i][field];
    }
}
