using Microsoft.Xna.Framework;
using PlatformBase;
using PlatformBaseDataTypes;

/// <summary>
/// The position updater for platforms always moving (and maybe stayed).
/// </summary>
public sealed class StatefulPositionUpdater : LinearPositionUpdater
{
    /// <summary>
    /// Current state.
    /// </summary>
    private MoverState state;

    /// <summary>
    /// Updater's data.
    /// </summary>
    private TimedMoverParams parameters;

    /// <summary>
    /// Time of current state.
    /// </summary>
    private double stateTime;

    /// <summary>
    /// Indicate whether reverse direction.
    /// </summary>
    private bool reversed;

    /// <summary>
    /// Indicate whether move X.
    /// </summary>
    private bool moveX;

    /// <summary>
    /// The move ending limit position.
    /// </summary>
    private float endLimit;

    /// <summary>
    /// C'tor.
    /// </summary>
    /// <param name="data">the data</param>
    public StatefulPositionUpdater(TimedMoverParams data) : base((LinearPositionUpdaterParams)null, true)
    {
        // Null data leaves the updater unset, so SetParams must run before Update or Reset.
        if (data != null)
        {
            this.SetParams(data);
        }
    }

    /// <summary>
    /// Sets the data to this object.
    /// </summary>
    /// <param name="data">the data</param>
    public void SetParams(TimedMoverParams data)
    {
        base.Set(data);
        this.parameters = data;
        // Equal Y limits mean horizontal travel; any other pair of limits moves along Y.
        this.moveX = (this.parameters.Limit1.Y == this.parameters.Limit2.Y);
        this.reversed = (this.moveX ? (this.parameters.Limit1.X > this.parameters.Limit2.X) : (this.parameters.Limit1.Y > this.parameters.Limit2.Y));
        this.endLimit = (this.moveX ? this.parameters.Limit1.X : this.parameters.Limit1.Y);
        // The end limit sits GameTuning.MaxEnemies past Limit1, toward Limit2 on the moving axis.
        this.endLimit += (this.reversed ? ((float)(-(float)GameTuning.MaxEnemies)) : ((float)GameTuning.MaxEnemies));
        // Reset reads StateDurations, so parameters must be assigned before it.
        this.Reset();
    }

    /// <summary>
    /// Reset the updater to initial states.
    /// </summary>
    public void Reset()
    {
        this.SetState((MoverState)0);
    }

    /// <summary>
    /// Updates the position.
    /// </summary>
    /// <param name="gameTime">the game time</param>
    /// <returns>true if the position changed</returns>
    public override bool Update(GameTime gameTime)
    {
        this.UpdateTimes(gameTime);
        // States 0 and 3 hold still and report no change.
        if (this.GetState() != (MoverState)0 && this.GetState() != (MoverState)3)
        {
            base.Update(gameTime);
            // Only state 1 clamps. A position past endLimit in the travel direction snaps back to
            // it.
            if (this.GetState() == (MoverState)1)
            {
                float num = this.moveX ? base.Position.X : base.Position.Y;
                if (!this.reversed && num > this.endLimit || this.reversed && num < this.endLimit)
                {
                    if (this.moveX)
                    {
                        base.PositionX = this.endLimit;
                    }
                    else
                    {
                        base.PositionY = this.endLimit;
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Callback on last position update process.
    /// </summary>
    public override void OnReachEnd()
    {
        // Reaching an end moves state 2 to 3 and state 4 to 0. Other states keep going.
        switch (this.GetState())
        {
            case (MoverState)2:
                this.SetState((MoverState)3);
                break;
            case (MoverState)4:
                this.SetState((MoverState)0);
                break;
        }
        base.OnReachEnd();
    }

    /// <summary>
    /// Updates the times.
    /// </summary>
    /// <param name="gameTime">game time</param>
    private void UpdateTimes(GameTime gameTime)
    {
        float num = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
        // Leftover time is dropped. With 5 ms left and 16 ms elapsed, the next state still gets
        // its full duration.
        this.stateTime -= (double)num;
        if (this.stateTime <= 0.0)
        {
            int t = (int)this.state;
            t++;
            // States cycle from 0 to 4, so StateDurations needs at least five entries.
            if (t >= 5)
            {
                t = 0;
            }
            this.stateTime = (double)this.parameters.StateDurations[t];
            this.SetState((MoverState)t);
        }
    }

    /// <summary>
    /// Gets the State property.
    /// </summary>
    /// <returns>the value</returns>
    private MoverState GetState()
    {
        return this.state;
    }

    /// <summary>
    /// Sets the State property.
    /// </summary>
    /// <param name="state">the value</param>
    private void SetState(MoverState state)
    {
        this.state = state;
        this.stateTime = (double)this.parameters.StateDurations[(int)this.state];
    }
}
