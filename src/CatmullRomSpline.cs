/*
 * Declares CatmullRomSpline with an empty serializable nested SubKnot type.
 */
using System;

public class CatmullRomSpline
{
    [Serializable]
    public class SubKnot
    {
    }
}
