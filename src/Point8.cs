/// <summary>
/// A point of two signed bytes; the constructor clamps each coordinate into -127..127, and both
/// equality and the hash use both coordinates.
/// </summary>
public struct Point8
{
    public static Point8 Zero = new Point8(0, 0);

    public sbyte X;

    public sbyte Y;

    public Point8(int a_x, int a_y)
    {
        X = Clamp(a_x);
        Y = Clamp(a_y);
    }

    private static sbyte Clamp(int a_value)
    {
        if (a_value > sbyte.MaxValue)
        {
            return sbyte.MaxValue;
        }
        // The floor is -127, not sbyte.MinValue: Clamp(-200) gives -127.
        if (a_value < -sbyte.MaxValue)
        {
            return -sbyte.MaxValue;
        }
        return (sbyte)a_value;
    }

    public static bool operator ==(Point8 a_left, Point8 a_right)
    {
        return a_left.X == a_right.X && a_left.Y == a_right.Y;
    }

    public static bool operator !=(Point8 a_left, Point8 a_right)
    {
        return !(a_left == a_right);
    }

    public override bool Equals(object a_other)
    {
        return a_other is Point8 && this == (Point8)a_other;
    }

    public override int GetHashCode()
    {
        // X fills the upper bits with its sign, and Y's low byte fills the lower ones: X=-1, Y=2
        // gives -256 ^ 2 = -254.
        return (X << 8) ^ (Y & 0xFF);
    }
}
