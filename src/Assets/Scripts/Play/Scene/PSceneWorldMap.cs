/*
 * Sets up the world map scene's music, UI manager and map manager on Start, and keeps
 * PWorldMapManager enabled only while this object is enabled.
 */
using UnityEngine;

public class PSceneWorldMap : MonoBehaviour {


    [Header("Date for iOS Coupon Btn Activation")]
    public string iOSCouponStartDay;

    public GameObject rightHudGrid;

    void Awake()
    {
      
    }

    void Start() {
        GSingletonMono<GSoundManager>.Inst.AddBGM("Sounds/Bgm/Bgm(Worldmap)");
        GSingletonMono<PWorldMapUIManager>.Inst.Init();
        GSingletonMono<PWorldMapManager>.Inst.Init();

        // The grid under rightHudGrid is switched on only after both managers are initialised.
        rightHudGrid.GetComponent<UIGrid>().enabled = true;
    }

    void OnEnable()
    {
        GSingletonMono<PWorldMapManager>.Inst.enabled = true;
    }

    void OnDisable() {
        GSingletonMono<PWorldMapManager>.Inst.enabled = false;
    }
}
