/*
 * Checks the rules the game keeps, one test or theory per rule. Most tests use
 * EntityEffectExplosion as a plain entity whose angle, collision circle, death flag and vector can
 * be set directly. Managers of three slots make wrapping and a full array show within a few
 * spawns. Crafts are built from the sample library or from RecordingPlayer and updated once, with
 * fresh managers for the other roles.
 */
using System;
using Libs.Branonor;
using WriteForFighting.Game.Entity;
using WriteForFighting.Game.Entity.Effect;
using Xunit;

namespace WriteForFighting.Tests
{
    /// <summary>
    /// The rules the game rests on: headings, the field's edges, the managers' slots and the hit tests.
    /// </summary>
    public class RuleTests
    {
        [Theory]
        [InlineData(-Math.PI / 2, 3 * Math.PI / 2)]
        [InlineData(5 * Math.PI, Math.PI)]
        [InlineData(Math.PI / 3, Math.PI / 3)]
        public void AngleIsNormalisedIntoOneTurn(double angle, double expected)
        {
            // Whole turns are added or taken away: -π/2 + 2π = 3π/2, and 5π - 4π = π; nine places
            // allow for rounding.
            Assert.Equal(expected, new EntityEffectExplosion(0, 0, true) { Angle = angle }.Angle, 9);
        }

        [Theory]
        [InlineData(595, 5, 588, 12)]
        [InlineData(5, 595, 12, 588)]
        public void CraftsCollisionCircleIsHeldInsideTheField(double x, double y, double expectedCircleX, double expectedCircleY)
        {
            // The expected centre stays 12 pixels inside each edge the craft nears: 600 - 12 = 588
            // and 0 + 12 = 12.
            var bullets = new EntityManager(128, true);
            var craft = new EntityPlayer(x, y, 0, GameTests.SampleDll, bullets, 0);
            craft.Update(1, new EntityManager(2, false), bullets, bullets);
            Assert.Equal(expectedCircleX, craft.CollisionCircleX, 9);
            Assert.Equal(expectedCircleY, craft.CollisionCircleY, 9);
        }

        [Fact]
        public void AProgramIsToldOfTheEnemysBulletsOnly()
        {
            var bullets = new EntityManager(128, true);
            var craft = new EntityPlayer(300, 300, 0, typeof(RecordingPlayer).Assembly.Location, bullets, 0);
            // One bullet belongs to the craft itself and one to another craft, so a count of 1
            // shows the craft's own bullets are left out.
            bullets.SpawnEntity(new EntityBullet(0, 0, 0, craft));
            bullets.SpawnEntity(new EntityBullet(0, 0, 0, new EntityPlayer(100, 100, 0, GameTests.SampleDll, bullets, 1)));
            craft.Update(1, new EntityManager(2, false), bullets, bullets);
            Assert.Equal(1, ((RecordingPlayer)craft.Player).EnemyBulletsSeen);
        }

        [Fact]
        public void HitTestReadsTheCollisionCentresAndSkipsADeadTarget()
        {
            // Centres 100,105 and 100,120 are 15 apart, equal to 12 + 3, so touching counts as a
            // hit; the X and Y of 100,100 are 20 from the bullet and would miss, so a pass shows
            // the collision centre is used.
            var craft = new EntityEffectExplosion(100, 100, true) { CollisionCircleRadius = 12, CollisionCircleX = 100, CollisionCircleY = 105 };
            var bullet = new EntityEffectExplosion(100, 120, true) { CollisionCircleRadius = 3, CollisionCircleX = 100, CollisionCircleY = 120 };
            Assert.True(bullet.GetIsHitEntity(craft));
            craft.IsDeath = true;
            Assert.False(bullet.GetIsHitEntity(craft));
        }

        [Fact]
        public void SpawnFillsFromSlotOneWrapsDropsWhenFullAndReusesADeadSlot()
        {
            var manager = new EntityManager(3, false);
            EntityBase a = new EntityEffectExplosion(0, 0, true), b = new EntityEffectExplosion(0, 0, true),
                c = new EntityEffectExplosion(0, 0, true), d = new EntityEffectExplosion(0, 0, true);
            manager.SpawnEntity(a);
            manager.SpawnEntity(b);
            manager.SpawnEntity(c);
            manager.SpawnEntity(d);
            // a takes slot 1, b slot 2, c wraps to slot 0, and d is dropped because every slot is
            // full.
            Assert.Equal(new[] { c, a, b }, manager.Entities);
            a.IsDeath = true;
            manager.SpawnEntity(d);
            // Once a is dead, d takes its slot 1.
            Assert.Equal(new[] { c, d, b }, manager.Entities);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UpdateSkipsDeadEntitiesAndRemovesThemOnlyWhenEnabled(bool deleteDead)
        {
            var manager = new EntityManager(3, deleteDead);
            var living = new EntityEffectExplosion(10, 10, true);
            var dead = new EntityEffectExplosion(10, 10, true) { IsDeath = true };
            // A vector of 1 moves an updated entity one pixel: the living one goes from 10 to 11,
            // the dead one stays at 10.
            living.vector.x = dead.vector.x = 1;
            manager.SpawnEntity(living);
            manager.SpawnEntity(dead);
            manager.UpdateEntities(1, manager, manager, manager);
            Assert.Equal(new[] { 11d, 10 }, new[] { living.X, dead.X });
            // The dead entity was spawned into slot 2, which is emptied only when removal is
            // enabled.
            Assert.Equal(deleteDead ? null : dead, manager.GetEntity(2));
        }

        [Fact]
        public void CirclesHitWhenTheyTouchAndARectHoldsItsLeftAndTopEdgesOnly()
        {
            // Radii 3 + 2 equal the distance 5, so touching circles hit; at 5.001 they miss.
            Assert.True(Collision.GetIsHitCircleAndCircle(new Circle(new PointD(0, 0), 3), new Circle(new PointD(5, 0), 2)));
            Assert.False(Collision.GetIsHitCircleAndCircle(new Circle(new PointD(0, 0), 3), new Circle(new PointD(5.001, 0), 2)));
            // The rect covers x from 10 to 40 and y from 20 to 60, so 40 on the right edge and 60
            // on the bottom edge fall outside.
            var rect = new Rect(new PointD(10, 20), 30, 40);
            Assert.True(Collision.GetIsHitRectAndPoint(rect, new PointD(10, 20)));
            Assert.False(Collision.GetIsHitRectAndPoint(rect, new PointD(40, 30)));
            Assert.False(Collision.GetIsHitRectAndPoint(rect, new PointD(20, 60)));
        }
    }
}
