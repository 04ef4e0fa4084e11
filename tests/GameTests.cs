/*
 * Drives the game through its real classes with xUnit: opening the window and main view, loading
 * player libraries, a scripted match between two sample crafts, stopping a running match, and the
 * rudder's limits. RecordingPlayer gives the loader a Player subclass inside the test assembly
 * itself. GameTests reaches the view's private fields and handlers by name through Private and
 * Call, so renaming those members breaks these tests only when they run, not when they compile.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WriteForFighting.FightingAPI;
using WriteForFighting.Game;
using WriteForFighting.Game.Entity;
using WriteForFighting.Game.Entity.Effect;
using WriteForFighting.Game.View;
using WriteForFighting.Game.View.Control;
using Xunit;

// The DX stand-in keeps its graphics and window in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WriteForFighting.Tests
{
    /// <summary>
    /// The only class in this assembly deriving from Player, so the loader finds it here; it
    /// keeps how many enemy bullets it was told of.
    /// </summary>
    [PlayerProgram("Tester", "Dev", "1.2")]
    public class RecordingPlayer : Player
    {
        /// <summary>
        /// Overwritten on each Update with the length of the array passed, so after a tick it holds
        /// how many enemy bullets that tick reported.
        /// </summary>
        public int EnemyBulletsSeen;

        public override void Update(EntityInfo par1PlayerInfo, EntityInfo par2EnemyInfo, EntityInfo[] par3EnemyBulletsInfo, Rudder par4Rudder, int par5TickCount)
        {
            EnemyBulletsSeen = par3EnemyBulletsInfo.Length;
        }
    }

    /// <summary>
    /// One test for each use of the game: start, load, play, stop and steer, through its classes as
    /// the program joins them.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Every craft in these tests is built from this library, and the loader is expected to
        /// make a TestFightingAPICore from it.
        /// </summary>
        internal static readonly string SampleDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestFightingAPI.dll");

        [Fact]
        public void StartLoadsTheAssetsAndDrawsTheMainView()
        {
            Libs.DX.SetGraphMode(800, 600, 32);
            // DxLib_Init gives -1 when the window can't be made, so without a display this
            // assertion fails before any drawing is tried.
            Assert.Equal(0, Libs.DX.DxLib_Init());
            try
            {
                GameMain.Init();
                var view = new ViewGameMain();
                view.Update(1);
                view.Draw(1);
            }
            finally
            {
                // Disposes the window even when drawing throws, so a failed test leaves no window
                // open.
                Libs.DX.DxLib_End();
            }
        }

        [Fact]
        public void LoadCreatesTheSampleReadsTheAttributeAndRefusesALibraryWithoutAPlayer()
        {
            Assert.IsType<TestFightingAPI.TestFightingAPICore>(PlayerAssemblyLoader.GetPlayerInstanceFromAssembly(SampleDll));

            // The test assembly's own file, where the loader is expected to find RecordingPlayer
            // and read its PlayerProgram attribute as name, author and version.
            var info = PlayerAssemblyLoader.GetPlayerInfo(PlayerAssemblyLoader.GetPlayerInstanceFromAssembly(typeof(RecordingPlayer).Assembly.Location));
            Assert.Equal(new[] { "Tester", "Dev", "1.2" }, new[] { info.Name, info.Author, info.Version });

            // The test expects the API library, which holds Player itself but no class deriving
            // from it, to be refused with BadImageFormatException.
            Assert.Throws<BadImageFormatException>(() => PlayerAssemblyLoader.GetPlayerInstanceFromAssembly(typeof(Player).Assembly.Location));
        }

        [Fact]
        public void MatchFiresBulletsAndAHitCostsOneHealthUntilTheCraftExplodes()
        {
            // The players manager is built with false, so a destroyed craft stays in its slot and
            // side1 can still be read after it dies.
            var players = new EntityManager(2, false);
            var bullets = new EntityManager(128, true);
            var effects = new EntityManager(128, true);
            // Side 1 faces side 0 from 60 pixels above it, so each flies into the other's first bullet.
            var side0 = new EntityPlayer(100, 300, 0, SampleDll, bullets, 0);
            var side1 = new EntityPlayer(100, 240, Math.PI, SampleDll, bullets, 1) { Health = 1 };
            players.OverwriteEntity(side0, 0);
            players.OverwriteEntity(side1, 1);
            int tick = 0;
            // One tick: crafts, then bullets, then effects, each manager given all three and the
            // same tick number.
            Action update = () =>
            {
                tick++;
                players.UpdateEntities(tick, players, bullets, effects);
                bullets.UpdateEntities(tick, players, bullets, effects);
                effects.UpdateEntities(tick, players, bullets, effects);
            };

            update();
            Assert.Equal(2, Living(bullets).Length);
            // The bound of 100 ticks stops the loop if no hit ever lands.
            while (!side1.IsDeath && tick < 100)
            {
                update();
            }

            Assert.True(side1.IsDeath);
            // 4 is the 5 health a craft starts with, as the stop test expects, less one hit.
            Assert.Equal(4, side0.Health);
            var explosions = Living(effects).Select(effect => (bool)Private(effect, "isSmall")).ToArray();
            // Two small explosions and one large are expected; sorting puts the small ones first
            // so the order they were spawned in doesn't matter.
            Assert.Equal(new[] { true, true, false }, explosions.OrderByDescending(isSmall => isSmall));
            // Both first bullets hit; side 0 fires its second on its 31st update, not before.
            while (tick < 30)
            {
                update();
            }
            // With both first bullets spent and side1 destroyed, nothing flies until side 0's
            // 30-tick wait ends.
            Assert.Empty(Living(bullets));
            update();
            Assert.Single(Living(bullets));
        }

        [Fact]
        public void StopRebuildsEachLoadedSideAtItsStartAndClearsBulletsAndEffects()
        {
            GameMain.Init();
            var view = new ViewGameMain();
            // The test must work on the same managers the view updates, so it takes them from the
            // view's own fields.
            var players = (EntityManager)Private(view, "entityPlayersManager");
            var bullets = (EntityManager)Private(view, "entityBulletsManager");
            var effects = (EntityManager)Private(view, "entityEffectsManager");
            // Loaded as LoadPlayer does after the file dialog.
            players.OverwriteEntity(new EntityPlayer(100, 300, 0, SampleDll, bullets, 0), 0);
            players.OverwriteEntity(new EntityPlayer(500, 300, 0, SampleDll, bullets, 1), 1);
            // Calls the handler directly instead of clicking, as there is no mouse input in a
            // test.
            Call(view, "OnStartButtonClicked");
            // 40 ticks pass the 30-tick wait between shots, so bullets are in flight when the
            // match is stopped.
            for (int tick = 1; tick <= 40; tick++)
            {
                view.Update(tick);
            }
            var before = players.GetEntity(0);
            // Changed health and a fresh explosion give the stop something to undo.
            before.Health = 2;
            effects.SpawnEntity(new EntityEffectExplosion(before.X, before.Y, true));
            Assert.NotEmpty(Living(bullets));

            Call(view, "OnStopButtonClicked");

            var side0 = players.GetEntity(0);
            var side1 = players.GetEntity(1);
            // Stopping is expected to put a new craft in the slot rather than reset the old one.
            Assert.NotSame(before, side0);
            Assert.Equal(new[] { 100d, 300, 5, 500, 300, 5 }, new[] { side0.X, side0.Y, side0.Health, side1.X, side1.Y, side1.Health });
            Assert.Empty(Living(bullets));
            Assert.Empty(Living(effects));
            Assert.True(((GraphicButton)Private(view, "player1AddButton")).Enabled && ((GraphicButton)Private(view, "startButton")).Enabled);
        }

        [Fact]
        public void RudderKeepsItsLimitsAndLatchesAShot()
        {
            var rudder = new Rudder();
            rudder.MoveSpeed = 3;
            rudder.AngleMoveSpeed = -1;
            Assert.Equal(1, rudder.MoveSpeed);
            Assert.Equal(-Rudder.MaxAngleMoveSpeed, rudder.AngleMoveSpeed);
            rudder.MoveSpeed = -3;
            rudder.AngleMoveSpeed = 1;
            Assert.Equal(-1, rudder.MoveSpeed);
            Assert.Equal(Rudder.MaxAngleMoveSpeed, rudder.AngleMoveSpeed);
            Assert.False(rudder.IsRequestedToLanchABullet);
            rudder.LanchABullet();
            Assert.True(rudder.IsRequestedToLanchABullet);
        }

        /// <summary>
        /// Skips null slots as well as dead entities, since the managers keep fixed arrays with
        /// holes.
        /// </summary>
        internal static EntityBase[] Living(EntityManager manager)
        {
            return manager.Entities.Where(entity => entity != null && !entity.IsDeath).ToArray();
        }

        private static object Private(object owner, string name)
        {
            // GetField gives null for a renamed or missing field, and the call then throws
            // NullReferenceException.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Call(object owner, string name)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, null);
        }
    }
}
