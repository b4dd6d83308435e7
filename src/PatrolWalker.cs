/*
 * Moves a point one pixel per update around the edges of solid cave cells. With no direction it
 * falls until it settles over a cell that is not open, then picks floor travel by row parity.
 * After that, each direction follows one face of currentTile, the solid cell it clings to. At the
 * end of that face it either turns onto a solid cell ahead, wraps around the corner of the current
 * cell when the next cell along is empty, or keeps going and hands currentTile to the neighbour.
 */
using Microsoft.Xna.Framework;
using PlatformBase;
using Base;

public sealed class PatrolWalker : IUpdatable, IPositionUpdater
{
    private Vector2 position;
    /// <summary>
    /// None means still falling. Any other value names the face being followed and the way along
    /// it.
    /// </summary>
    private Direction2 MyDirection;
    /// <summary>
    /// The solid cell whose face is being followed; it is only meaningful once a direction is set.
    /// </summary>
    private Point currentTile;
    /// <summary>
    /// World position of the top-left corner of currentTile, cached by SetCurrentTile so each
    /// step's limits need no cell lookup.
    /// </summary>
    private Point tileTopLeft;

    public PatrolWalker(Vector2 position)
    {
        this.position = position;
    }

    /// <summary>
    /// Body extent in pixels, used to stop a step where the body reaches a cell edge.
    /// </summary>
    private static int bodySize = 32;

    /// <summary>
    /// Puts the walker back into the falling phase on the next Update; currentTile keeps its old
    /// value until the walker lands again.
    /// </summary>
    public void ResetDirection()
    {
        MyDirection = Direction2.None;
    }

    public Vector2 GetPosition()
    {
        return this.ReadPosition();
    }

    public void SetPosition(Vector2 a_position)
    {
        this.WritePosition(a_position);
    }

    /// <summary>
    /// The repulse callbacks are empty and AcceptDownCollision returns false, so collisions never
    /// move the walker; only Update does.
    /// </summary>
    public void RightRepulse(Collidable a_collidable)
    {
    }

    public void LeftRepulse(Collidable a_collidable)
    {
    }

    public void UpRepulse(Collidable a_collidable)
    {
    }

    public void DownRepulse(Collidable a_collidable, bool handlePosition)
    {
    }

    public bool AcceptDownCollision(bool a_resolveOnlyDownCollision)
    {
        return false;
    }

    /// <summary>
    /// Always returns true. Each call either moves one pixel on one axis or changes direction
    /// without moving.
    /// </summary>
    public bool Update(GameTime gameTime)
    {
        if (this.GetDirection() == Direction2.None)
        {
            // Converts the truncated world position to its cell and to the top-left corner of that
            // cell.
            var _position = CaveBankManager.WorldToCell(new Point((int)this.GetX(), (int)this.GetY()));
            var _topLeft = CaveBankManager.CellToWorld(_position);
            // Falls inside the current cell until the body's bottom reaches the lower cell edge.
            // If roomWidth were 64 and the cell top were 0, falling would stop at Y 32.
            if (GetY() < _topLeft.Y + CaveBankManager.roomWidth - bodySize)
                SetY(GetY() + 1);
            else if (!CaveBankManager.IsOpenCell(_position.X, _position.Y + 1))
            {
                // Lands when the cell below is not open: even rows start walking right, odd rows
                // walk left, and the cell below becomes currentTile. If the cell below is open,
                // the walker keeps falling into it.
                SetDirection(_position.Y % 2 == 0 ? Direction2.FloorRight : Direction2.FloorLeft);
                SetCurrentTile(_position.X, _position.Y + 1);
            }
            else
                SetY(GetY() + 1);
        }
        else
        {
            switch (this.GetDirection())
            {
                // Walks right along the top of currentTile. Each case follows the same order: step
                // while inside the face, then test for a solid cell ahead, then test whether the
                // face runs out, else keep stepping.
                case Direction2.FloorRight: // Pos X
                    {
                        // Steps until the body's right side meets the right edge of the cell.
                        if (GetX() < tileTopLeft.X + CaveBankManager.roomWidth - bodySize)
                            SetX(GetX() + 1);
                        else if (!this.IsBlocked(currentTile.X + 1, currentTile.Y - 1))
                        {
                            // The cell up and to the right is solid, forming a wall ahead, so the
                            // walker climbs its left face and that cell becomes currentTile.
                            SetDirection(Direction2.LeftWallUp);
                            SetCurrentTile(currentTile.X + 1, currentTile.Y - 1);
                        }
                        else if (this.IsBlocked(currentTile.X + 1, currentTile.Y))
                        {
                            // The next floor cell is empty, so the walker wraps down the right
                            // face of the same cell with no tile change.
                            SetDirection(Direction2.RightWallDown);
                        }
                        else
                        {
                            // The floor continues, so the walker steps on and hands currentTile to
                            // the next cell once X passes its right edge. With the cell at 0 and a
                            // roomWidth of 64, that happens at X 65.
                            SetX(GetX() + 1);

                            if (GetX() > tileTopLeft.X + CaveBankManager.roomWidth)
                                SetCurrentTile(currentTile.X + 1, currentTile.Y);
                        }
                    }
                    break;

                // Walks left along the top of currentTile. A solid cell up and to the left turns
                // the walker up its right face; an empty cell to the left wraps it down the left
                // face of currentTile.
                case Direction2.FloorLeft: // Neg X
                    {
                        if (GetX() > tileTopLeft.X - bodySize)
                            SetX(GetX() - 1);
                        else if (!this.IsBlocked(currentTile.X - 1, currentTile.Y - 1))
                        {
                            SetDirection(Direction2.RightWallUp);
                            SetCurrentTile(currentTile.X - 1, currentTile.Y - 1);
                        }
                        else if (this.IsBlocked(currentTile.X - 1, currentTile.Y))
                        {
                            SetDirection(Direction2.LeftWallDown);
                        }
                        else
                        {
                            SetX(GetX() - 1);

                            if (GetX() < tileTopLeft.X)
                                SetCurrentTile(currentTile.X - 1, currentTile.Y);
                        }
                    }
                    break;

                // Walks down the right face. A solid cell below and to the right becomes a floor
                // to walk right on. An empty cell below currentTile wraps the walker under it,
                // heading left.
                case Direction2.RightWallDown: // Pos Y
                    {
                        if (GetY() < tileTopLeft.Y + CaveBankManager.roomWidth - bodySize)
                            SetY(GetY() + 1);
                        else if (!this.IsBlocked(currentTile.X + 1, currentTile.Y + 1))
                        {
                            SetDirection(Direction2.FloorRight);
                            SetCurrentTile(currentTile.X + 1, currentTile.Y + 1);
                        }
                        else if (this.IsBlocked(currentTile.X, currentTile.Y + 1))
                        {
                            SetDirection(Direction2.CeilingLeft);
                        }
                        else
                        {
                            SetY(GetY() + 1);

                            if (GetY() > tileTopLeft.Y + CaveBankManager.roomWidth)
                                SetCurrentTile(currentTile.X, currentTile.Y + 1);
                        }
                    }
                    break;

                // Walks up the right face. A solid cell above and to the right becomes a ceiling
                // to walk right beneath. An empty cell above currentTile wraps the walker onto its
                // top, heading left.
                case Direction2.RightWallUp: // Neg Y
                    {
                        if (GetY() > tileTopLeft.Y - bodySize)
                        {
                            SetY(GetY() - 1);
                        }
                        else if (!this.IsBlocked(currentTile.X + 1, currentTile.Y - 1))
                        {
                            SetDirection(Direction2.CeilingRight);
                            SetCurrentTile(currentTile.X + 1, currentTile.Y - 1);
                        }
                        else if (this.IsBlocked(currentTile.X, currentTile.Y - 1))
                        {
                            SetDirection(Direction2.FloorLeft);
                        }
                        else
                        {
                            SetY(GetY() - 1);

                            if (GetY() < tileTopLeft.Y)
                                SetCurrentTile(currentTile.X, currentTile.Y - 1);
                        }
                    }
                    break;

                // Walks left beneath currentTile. A solid cell below and to the left turns the
                // walker down its right face. An empty cell to the left wraps it up the left face
                // of currentTile.
                case Direction2.CeilingLeft:
                    {
                        if (GetX() > tileTopLeft.X - bodySize)
                            SetX(GetX() - 1);
                        else if (!this.IsBlocked(currentTile.X - 1, currentTile.Y + 1))
                        {
                            SetDirection(Direction2.RightWallDown);
                            SetCurrentTile(currentTile.X - 1, currentTile.Y + 1);
                        }
                        else if (this.IsBlocked(currentTile.X - 1, currentTile.Y))
                        {
                            SetDirection(Direction2.LeftWallUp);
                        }
                        else
                        {
                            SetX(GetX() - 1);

                            if (GetX() < tileTopLeft.X)
                                SetCurrentTile(currentTile.X - 1, currentTile.Y);
                        }
                    }
                    break;

                // Walks right beneath currentTile. A solid cell below and to the right turns the
                // walker down its left face. An empty cell to the right wraps it up the right face
                // of currentTile.
                case Direction2.CeilingRight:
                    {
                        if (GetX() < tileTopLeft.X + CaveBankManager.roomWidth - bodySize)
                            SetX(GetX() + 1);
                        else if (!this.IsBlocked(currentTile.X + 1, currentTile.Y + 1))
                        {
                            SetDirection(Direction2.LeftWallDown);
                            SetCurrentTile(currentTile.X + 1, currentTile.Y + 1);
                        }
                        else if (this.IsBlocked(currentTile.X + 1, currentTile.Y))
                        {
                            SetDirection(Direction2.RightWallUp);
                        }
                        else
                        {
                            SetX(GetX() + 1);

                            if (GetX() > tileTopLeft.X + CaveBankManager.roomWidth)
                                SetCurrentTile(currentTile.X + 1, currentTile.Y);
                        }
                    }
                    break;

                // Walks up the left face. A solid cell above and to the left becomes a ceiling to
                // walk left beneath. An empty cell above currentTile wraps the walker onto its
                // top, heading right.
                case Direction2.LeftWallUp:
                    {
                        if (GetY() > tileTopLeft.Y - bodySize)
                            SetY(GetY() - 1);
                        else if (!this.IsBlocked(currentTile.X - 1, currentTile.Y - 1))
                        {
                            SetDirection(Direction2.CeilingLeft);
                            SetCurrentTile(currentTile.X - 1, currentTile.Y - 1);
                        }
                        else if (this.IsBlocked(currentTile.X, currentTile.Y - 1))
                        {
                            SetDirection(Direction2.FloorRight);
                        }
                        else
                        {
                            SetY(GetY() - 1);

                            if (GetY() < tileTopLeft.Y)
                                SetCurrentTile(currentTile.X, currentTile.Y - 1);
                        }
                    }
                    break;

                // Walks down the left face. A solid cell below and to the left becomes a floor to
                // walk left on. An empty cell below currentTile wraps the walker under it, heading
                // right.
                case Direction2.LeftWallDown:
                    {
                        if (GetY() < tileTopLeft.Y + CaveBankManager.roomWidth - bodySize)
                            SetY(GetY() + 1);
                        else if (!this.IsBlocked(currentTile.X - 1, currentTile.Y + 1))
                        {
                            SetDirection(Direction2.FloorLeft);
                            SetCurrentTile(currentTile.X - 1, currentTile.Y + 1);
                        }
                        else if (this.IsBlocked(currentTile.X, currentTile.Y + 1))
                        {
                            SetDirection(Direction2.CeilingRight);
                        }
                        else
                        {
                            SetY(GetY() + 1);

                            if (GetY() > tileTopLeft.Y + CaveBankManager.roomWidth)
                                SetCurrentTile(currentTile.X, currentTile.Y + 1);
                        }
                    }
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// True when the cell has no terrain or CaveBankManager reports it open, so each negated call
    /// in Update tests for a solid cell.
    /// </summary>
    private bool IsBlocked(int x, int y)
    {
        return SaveStorage.World.cells[x][y].GetTerrain() == BlockType.None || CaveBankManager.IsOpenCell(x, y);
    }

    /// <summary>
    /// Keeps currentTile and tileTopLeft in step; every direction limit reads tileTopLeft, so the
    /// two must change together.
    /// </summary>
    private void SetCurrentTile(int x, int y)
    {
        this.currentTile = new Point(x, y);
        this.tileTopLeft = CaveBankManager.CellToWorld(this.currentTile);
    }

    /// <summary>
    /// Raw position accessors; GetPosition and SetPosition route through them, and the per-axis
    /// setters write single components of the same vector.
    /// </summary>
    public Vector2 ReadPosition()
    {
        return this.position;
    }

    public void WritePosition(Vector2 value)
    {
        this.position = value;
    }

    public float GetX()
    {
        return this.position.X;
    }

    public void SetX(float value)
    {
        this.position.X = value;
    }

    public float GetY()
    {
        return this.position.Y;
    }

    public void SetY(float value)
    {
        this.position.Y = value;
    }

    public Direction2 GetDirection()
    {
        return MyDirection;
    }

    public void SetDirection(Direction2 direction)
    {
        MyDirection = direction;
    }
}
