/*
 * Holds the booster slot components shown on the play HUD.
 */
using UnityEngine;

public class PHudItemSlots : PUIBase
{
    public PUIItemSlot[] uiItemSlot;
}
