/*
 * Holds a count label and a cached count starting at -1, with no behaviour.
 */
using UnityEngine;

public class PHudTCoin : PUIBase
{
    public UILabel lbCount  ;                     

    int cacheCount = -1     ;                     
}
