namespace WriteForFighting.FightingAPI {
    /// <summary>
    /// The base class of a player program. The game creates the first class of the library that
    /// derives directly from it, and calls <see cref="Update"/> on every tick of a match.
    /// </summary>
    public abstract class Player {
        /// <summary>
        /// Steers the craft for one tick through the rudder.
        /// </summary>
        /// <param name="par1PlayerInfo">The own craft.</param>
        /// <param name="par2EnemyInfo">The other craft; all zeros when there is none or it is destroyed.</param>
        /// <param name="par3EnemyBulletsInfo">The bullets of the other craft.</param>
        /// <param name="par4Rudder">What the program sets to steer its craft in this tick.</param>
        /// <param name="par5TickCount">How many times the own craft has been updated.</param>
        public abstract void Update(EntityInfo par1PlayerInfo, EntityInfo par2EnemyInfo, EntityInfo[] par3EnemyBulletsInfo,
            Rudder par4Rudder, int par5TickCount);
    }
}
