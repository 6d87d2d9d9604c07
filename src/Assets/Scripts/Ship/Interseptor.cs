/*
 * Enemy ship that spins about its Y axis each frame and, while startCircleMove is set, is placed
 * on a circle of radius around a center fixed in Start at spawn height, its angle advancing by
 * speed per second.
 */
using System;
using UnityEngine;

public class Interseptor : Ship
{
    public bool startCircleMove;
    public float xRotPoint, zRotPoint;

    Vector3 selfRotation;
    Vector3 aroundPoint;
    Vector3 shipPosition;
    Vector2 rot;
    public float angle;
    public int radius;

    void Awake()
    {
        isEnemy = true;
        angle = 90;
        selfRotation = new Vector3(0, 80, 0);
        shipPosition = new Vector3();
        speed = 0.4f;
        armorUIenabled = false;
    }

    void Start()
    {
        aroundPoint = new Vector3(xRotPoint, GameGraphics.CURRENT_SPAWN_Y, zRotPoint);
        // The center's x picks the direction: xRotPoint -5 gives -76, so angle falls each frame.
        speed = aroundPoint.x >= 0 ? 76f : -76f;
        castExplosion = false;
        shakeOnDestroy = false;
        setLoadout(10, 1);
    }

    void Update()
    {

        transform.Rotate(selfRotation * Time.deltaTime);

        if (startCircleMove)
        {
            rot = Math.radialToCartesian(radius, angle);
            shipPosition.Set(rot.x, GameGraphics.CURRENT_SPAWN_Y, rot.y);
            transform.position = shipPosition + aroundPoint;
            angle += speed * Time.deltaTime;
        }
    }
}
