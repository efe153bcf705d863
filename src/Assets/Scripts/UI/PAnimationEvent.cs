/*
 * Relays an animation-end event to cbEnd, and does nothing when no callback is set.
 */
using UnityEngine;
using System;

public class PAnimationEvent : PUIBase
{
    public Action cbEnd;

    public void OnEndOfAnimation()
    {
        if (null == cbEnd)
        {
            return;
        }

        cbEnd();
    }
}
