/*
 * Lights heart sprites in proportion to the elapsed share of the heart charge period.
 */
using UnityEngine;

public class PUIHeartShopTimer : PUIBase
{
    public UISprite[]   spr;          

    public PUIHeartShopTimer()
    {
    }

    void FixedUpdate()
    {
        UpdateHeartSprite();
    }

    void UpdateHeartSprite()
    {
        int remainSec = GSingletonMono<PUserManager>.Inst.HeartExpireSec;
        int gap = PConfig.HEART_CHARGE_SEC / spr.Length;
        // E.g. a 300-second period with 5 sprites gives a gap of 60; with 130 seconds left, 170 /
        // 60 = 2.83 truncates to 2 lit hearts.
        int cnt = (int)((float)(PConfig.HEART_CHARGE_SEC - GSingletonMono<PUserManager>.Inst.HeartExpireSec) / (float)gap);

        for(int i=0; i<spr.Length; i++)
        {
            if(i < cnt)
                spr[i].spriteName = "Heart-Small";
            else
                spr[i].spriteName = "Heart-Small-(Grey)";
        }
    }
}
