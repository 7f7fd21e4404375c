using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Base of the data tables. A table is a text asset under Resources: a header row of column names,
/// then one row per id, cells separated by tabs; the first column is the id. A missing id or
/// column reads as an empty string, and as 0 through the number helpers.
/// </summary>
public abstract class IData : MonoBehaviour
{
    private Dictionary<string, int> columns = new Dictionary<string, int>();
    private Dictionary<int, string[]> rows = new Dictionary<int, string[]>();

    /// <summary>
    /// Loads the table at a Resources path such as "Data/TankData"; loading again replaces it.
    /// </summary>
    public void InitData(string path)
    {
        columns = new Dictionary<string, int>();
        rows = new Dictionary<int, string[]>();

        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("table not found: " + path);
            return;
        }

        string[] lines = asset.text.Split('\n');
        bool header = true;
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Length == 0)
                continue;
            string[] cells = line.Split('\t');
            if (header)
            {
                for (int c = 0; c < cells.Length; c++)
                    columns[cells[c]] = c;
                header = false;
                continue;
            }
            int id;
            if (int.TryParse(cells[0], out id))
                rows[id] = cells;
        }
    }

    /// <summary>
    /// The cell of a column in the row of an id.
    /// </summary>
    public string GetProperty(string column, int id)
    {
        int c;
        string[] cells;
        if (!columns.TryGetValue(column, out c) || !rows.TryGetValue(id, out cells) || c >= cells.Length)
            return string.Empty;
        return cells[c];
    }

    /// <summary>
    /// Number of rows; tables read row by row number their ids 1 to this count.
    /// </summary>
    public int GetDataRow()
    {
        return rows.Count;
    }

    protected int GetInt(string column, int id)
    {
        int value;
        int.TryParse(GetProperty(column, id), out value);
        return value;
    }

    protected float GetFloat(string column, int id)
    {
        float value;
        float.TryParse(GetProperty(column, id), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        return value;
    }

    protected bool GetBool(string column, int id)
    {
        return GetInt(column, id) != 0;
    }
}
