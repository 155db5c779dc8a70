/*
 * A serializable spline knot holding a position, eleven sub-knot slots and a distance from the
 * start that starts at -1, which Invalidate restores.
 */
using UnityEngine;
using System;


[Serializable]//此标签使下边的脚本可在编辑页面显示可以赋值
public class Knot
{
    public Vector3 position;
    public float distanceFromStart = -1f;
    public CatmullRomSpline.SubKnot[] subKnots = new CatmullRomSpline.SubKnot[11];
    public Knot(Vector3 position)
    {
        this.position = position;
    }

    public void Invalidate()
    {
        this.distanceFromStart = -1f;
    }
}
