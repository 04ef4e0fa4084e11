/*
 * Player whose Update ignores all entity and tick arguments, setting the same rudder values on
 * every call.
 */
using WriteForFighting.FightingAPI;

namespace TestFightingAPI
{
    public class TestFightingAPICore : Player
    {
        public override void Update(EntityInfo par1PlayerInfo, EntityInfo par2EnemyInfo, EntityInfo[] par3EnemyBulletsInfo, Rudder par4Rudder, int par5TickCount)
        {
            par4Rudder.MoveSpeed = 1;
            par4Rudder.AngleMoveSpeed = Rudder.MaxAngleMoveSpeed;
            // A launch is requested on each call, with no cooldown or target check in this code.
            par4Rudder.LanchABullet();
        }
    }
}
