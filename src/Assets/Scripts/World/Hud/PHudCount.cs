/*
 * Shows a count, or any text, in lbCount.
 */
using UnityEngine;

public class PHudCount : PUIBase
{
    public UILabel lbCount;

    public void SetCount(int count)
    {
        SetCount(count.ToString());
    }

    public void SetCount(string count)
    {
        lbCount.text = count;
    }
}
