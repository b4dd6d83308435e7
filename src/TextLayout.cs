/*
 * Groups parallel arrays of titles, descriptions, labels, hints and per-entry text lines with
 * their screen positions. The constructor stores each reference as given, without copying or
 * checking lengths, so struct copies and the caller all share the same arrays.
 */
using Microsoft.Xna.Framework;


internal struct TextLayout
{
    #region Fields

    public string[] Titles;

    public string[] Descriptions;

    public Vector2[] DescriptionPositions;

    public string[] Labels;

    public Vector2[] LabelPositions;

    public string[] Hints;

    public Vector2[] HintPositions;

    /// <summary>
    /// Jagged: each entry is its own array of lines, paired index by index with LinePositions.
    /// </summary>
    public string[][] Lines;

    public Vector2[][] LinePositions;

    #endregion Fields

    #region Constructors

    public TextLayout(string[] titles, string[] descriptions, Vector2[] descriptionPositions, string[] labels,
            Vector2[] labelPositions, string[] hints, Vector2[] hintPositions, string[][] lines,
            Vector2[][] linePositions)
    {
        this.Titles = titles;
        this.Descriptions = descriptions;
        this.DescriptionPositions = descriptionPositions;
        this.Labels = labels;
        this.LabelPositions = labelPositions;
        this.Hints = hints;
        this.HintPositions = hintPositions;
        this.Lines = lines;
        this.LinePositions = linePositions;
    }

    #endregion Constructors
}
