/*
 * Adds no members to DisplayObjectContainer; SwipePages instantiates its pages as this type.
 */
using UnityEngine;
using Welrotec.Core.Display;
public class SwipeOne:DisplayObjectContainer
{
    public SwipeOne()
        : base()
    {
    }
   
}
