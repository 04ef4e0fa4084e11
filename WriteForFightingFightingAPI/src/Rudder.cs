using System;

namespace WriteForFighting.FightingAPI {
    /// <summary>
    /// What a player program sets in <see cref="Player.Update"/> to steer its craft for one tick.
    /// </summary>
    public sealed class Rudder {
        /// <summary>
        /// The pixels a craft moves in one tick at full speed; slower than a bullet's 1.75.
        /// </summary>
        public const double MaxMoveSpeed = 1.0;
        /// <summary>
        /// The radians a craft can turn in one tick: a full turn takes three seconds.
        /// </summary>
        public const double MaxAngleMoveSpeed = Math.PI / 90;

        private double moveSpeed;
        private double angleMoveSpeed;

        /// <summary>
        /// The speed along the heading as a share of <see cref="MaxMoveSpeed"/>, held within -1 and 1;
        /// a negative value moves backwards.
        /// </summary>
        public double MoveSpeed {
            get { return moveSpeed; }
            set { moveSpeed = Math.Max(-1, Math.Min(1, value)); }
        }
        /// <summary>
        /// The radians added to the heading in this tick, held within plus and minus
        /// <see cref="MaxAngleMoveSpeed"/>; a positive value turns clockwise.
        /// </summary>
        public double AngleMoveSpeed {
            get { return angleMoveSpeed; }
            set { angleMoveSpeed = Math.Max(-MaxAngleMoveSpeed, Math.Min(MaxAngleMoveSpeed, value)); }
        }
        /// <summary>
        /// Whether <see cref="LanchABullet"/> was called in this tick.
        /// </summary>
        public bool IsRequestedToLanchABullet {
            get;
            private set;
        }
        /// <summary>
        /// Asks to fire a bullet along the heading; a craft fires at most once every 30 ticks, and a
        /// request waits for that.
        /// </summary>
        public void LanchABullet() {
            IsRequestedToLanchABullet = true;
        }
    }
}
