namespace WriteForFighting.FightingAPI {
    /// <summary>
    /// What a player program is told of a craft or a bullet.
    /// </summary>
    public sealed class EntityInfo {
        /// <summary>
        /// The x of the centre, from 0 to 600.
        /// </summary>
        public double X {
            get;
            private set;
        }
        /// <summary>
        /// The y of the centre, from 0 to 600; y grows downwards.
        /// </summary>
        public double Y {
            get;
            private set;
        }
        /// <summary>
        /// The heading in radians from 0 to 2π; 0 points up the field, and it turns clockwise.
        /// </summary>
        public double Angle {
            get;
            private set;
        }
        /// <summary>
        /// The health it starts with.
        /// </summary>
        public int MaxHealth {
            get;
            private set;
        }
        /// <summary>
        /// The health left.
        /// </summary>
        public int Health {
            get;
            private set;
        }
        /// <summary>
        /// Initialises a new instance of this class.
        /// </summary>
        public EntityInfo(double par1X, double par2Y, double par3Angle, int par4MaxHealth, int par5Health) {
            X = par1X;
            Y = par2Y;
            Angle = par3Angle;
            MaxHealth = par4MaxHealth;
            Health = par5Health;
        }
    }
}
