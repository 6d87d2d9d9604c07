using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Класс Math
/// Представляет простейшие функции по работе с углами
/// </summary>

public static class Math
{
    public static float distance(float x1, float x2, float y1, float y2)
    {
        float dx = x2 - x1;
        float dy = y2 - y1;
        return Mathf.Sqrt(dx * dx + dy * dy);
    }

    public static float degreesToRadian(float angle)
    {
        return angle * Mathf.Deg2Rad;
    }

    public static float radiansToDegrees(float angle)
    {
        return angle * Mathf.Rad2Deg;
    }

    // get the sin(angle) where angle is in degrees
    public static float sinD(float angle)
    {
        return Mathf.Sin(degreesToRadian(angle));
    }

    // get the cos(angle) where angle is in degrees
    public static float cosD(float angle)
    {
        return Mathf.Cos(degreesToRadian(angle));
    }

    // get the tan(angle) where angle is in degrees
    public static float tanD(float angle)
    {
        return Mathf.Tan(degreesToRadian(angle));
    }

    // get the angle (in degrees) from the cartesian coordinates X,Y
    // the range will be beween -180 to +180
    public static float atan2D(float X, float Y)
    {
        return Mathf.Atan2(Y, X) * Mathf.Rad2Deg;
    }

    // get the angle (in degrees) from the ratio
    public static float acosD(float ratio)
    {
        return Mathf.Acos(ratio) * Mathf.Rad2Deg;
    }

    // get the angle (in degrees) from the ratio
    public static float asinD(float ratio)
    {
        return Mathf.Asin(ratio) * Mathf.Rad2Deg;
    }

    // get (r,a) start from cartesian coordinates X,Y
    public static Vector2 cartesianToRadial(float X, float Y)
    {
        float r = Mathf.Sqrt((X * X) + (Y * Y));
        float a = atan2D(X, Y);
        return new Vector2(r, a);
    }

    // get (X,Y) start from radial coordinates r,a
    public static Vector2 radialToCartesian(float r, float a)
    {
        return new Vector2(r * cosD(a), r * sinD(a));
    }
}
