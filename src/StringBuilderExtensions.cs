/*
 * Adds Concat, which appends an int's text and returns the same builder for chaining.
 */
using System.Text;

public static class StringBuilderExtensions
{
    public static StringBuilder Concat(this StringBuilder a_builder, int a_value)
    {
        return a_builder.Append(a_value);
    }
}
