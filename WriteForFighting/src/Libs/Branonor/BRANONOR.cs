/*
 * Defines 2D value types for points, displacement vectors, circles and axis-aligned rectangles,
 * plus hit tests between them. Subtracting two PointD values yields a Vector, which the circle
 * test uses as the offset between centers. All four types are mutable structs, so each operator
 * works on copies of its arguments.
 */
using System;

namespace Libs.Branonor {
  internal struct Vector {
    public double x;
    public double y;
    public Vector(double par1X, double par2Y) {
      x = par1X;
      y = par2Y;
    }
    /// <summary>
    /// Rotates in place by radian using the standard rotation matrix; for example, (1, 0) rotated
    /// by π/2 becomes roughly (0, 1).
    /// </summary>
    public void RotateVector(double radian) {
      // Both results are built into temporaries so that the new y still uses the old x.
      var tmpx = -System.Math.Sin(radian) * y + System.Math.Cos(radian) * x;
      var tmpy = +System.Math.Cos(radian) * y + System.Math.Sin(radian) * x;
      x = tmpx;
      y = tmpy;
    }
    #region 演算子オーバーロード
    /// <summary>
    /// par1 is a copy, so changing its fields leaves the caller's value untouched.
    /// </summary>
    public static Vector operator +(Vector par1, Vector par2) {
      par1.x = par1.x + par2.x;
      par1.y = par1.y + par2.y;
      return par1;
    }
    public static Vector operator -(Vector par1, Vector par2) {
      par1.x = par1.x - par2.x;
      par1.y = par1.y - par2.y;
      return par1;
    }
    public static Vector operator *(Vector par1, double par2) {
      par1.x *= par2;
      par1.y *= par2;
      return par1;
    }
    #endregion
  }
  internal struct PointD {
    public double x;
    public double y;
    public PointD(double par1X, double par2Y) {
      x = par1X;
      y = par2Y;
    }
    #region 演算子オーバーロード
    public static Vector operator +(PointD par1, PointD par2) {
      return new Vector(par1.x + par2.x, par1.y + par2.y);
    }
    public static Vector operator -(PointD par1, PointD par2) {
      return new Vector(par1.x - par2.x, par1.y - par2.y);
    }
    #endregion
  }
  internal struct Circle {
    public PointD center;
    public double radius;
    public Circle(PointD par1Center, double par2Radius) {
      center = par1Center;
      radius = par2Radius;
    }
  }
  internal struct Rect {
    public PointD leftTop;
    public double width;
    public double height;
    public Rect(PointD par1LeftTop, double par2Width, double par3Height) {
      leftTop = par1LeftTop;
      width = par2Width;
      height = par3Height;
    }
  }
  internal static class Collision {
    /// <summary>
    /// True when the two circles touch or overlap.
    /// </summary>
    public static bool GetIsHitCircleAndCircle(Circle par1, Circle par2) {
      // Compares squared lengths to avoid a square root; for centers (0,0) and (3,4) with radii 2
      // and 3, 25 <= 25 counts as a hit.
      var distance = par1.center - par2.center;
      var radiusSum = par1.radius + par2.radius;
      return distance.x * distance.x + distance.y * distance.y <= radiusSum * radiusSum;
    }
    /// <summary>
    /// True when the point lies inside the rectangle; its left and top edges count as inside, its
    /// right and bottom edges as outside.
    /// </summary>
    public static bool GetIsHitRectAndPoint(Rect par1, PointD par2) {
      // A zero or negative width or height makes the range empty, so no point hits.
      return par1.leftTop.x <= par2.x && par2.x < par1.leftTop.x + par1.width
        && par1.leftTop.y <= par2.y && par2.y < par1.leftTop.y + par1.height;
    }
  }
}
