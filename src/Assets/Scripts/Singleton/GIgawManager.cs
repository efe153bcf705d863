using UnityEngine;

public class GIgawManager : GSingletonMono<GIgawManager> {
    public delegate void funcCoupon(bool error, string msg, int itemKey, string itemName, long quantity);
    /// <summary>
    /// This holds only one callback. Each ShowCouponDialog or CheckCoupon call replaces the earlier
    /// one, and a coupon result goes to whichever was set last.
    /// </summary>
    funcCoupon m_callbackCoupon = null;

    /// <summary>
    /// Assigned only in Start, so it is null until Start has run.
    /// </summary>
    public string Currency;

    public enum E_CohortVariable {
        COHORT_1 = 0,
        COHORT_2,
        COHORT_3,
    };

    void Start() {
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();

        IgaworksUnityAOS.IgaworksUnityPluginAOS.OnSendCouponSucceed = OnSendCouponSucceedCB;
        IgaworksUnityAOS.IgaworksUnityPluginAOS.OnSendCouponFailed = OnSendCouponFailedCB;

        Currency = IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW;
    }

    /// <summary>
    /// Unity runs Awake before Start, so the plugin is initialised and the application started
    /// before Start opens the session and registers the coupon handlers.
    /// </summary>
    public override void Awake() {
        base.Awake();

        IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();
    }

    /// <summary>
    /// Ends the session when the app is paused and reopens it on resume, pairing with the
    /// startSession in Start.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if (pause) {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        }
        else {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
        }
    }

    public void SetUserID(string uid) {
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setUserId(uid);
    }

    public void firstTimeExperience(string name) {
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name);
    }

    public void setCustomCohort(E_CohortVariable cohort, string name) {
        // COHORT_1 is the fallback for any value the switch does not list.
        IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable type = IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable.COHORT_1;
        switch (cohort) {
            case E_CohortVariable.COHORT_1: type = IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable.COHORT_1; break;
            case E_CohortVariable.COHORT_2: type = IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable.COHORT_2; break;
            case E_CohortVariable.COHORT_3: type = IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable.COHORT_3; break;
        }

        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.setCustomCohort(type, name);
    }

    public void retention(string name) {
        //Reached the retention name
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(name);
    }

    public void purchase(string orderID, string productID, string productName, double price, int quantity, string currency, string category) {
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase(orderID, productID, productName, price, quantity, currency, category);
    }

    public void setReferralUrlForFacebook(string nativeUrl) {
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setReferralUrlForFacebook(nativeUrl);
    }

    public void ShowCouponDialog(funcCoupon callback) {
        m_callbackCoupon = callback;

        IgaworksUnityAOS.IgaworksUnityPluginAOS.Coupon.showCouponDialog(true);
    }

    /// <summary>
    /// Checks the coupon.
    /// 유저 쿠폰 번호 정보 확인 및 지급.
    ///  <br>[COUPON ERROR INFO]</br>
    ///  <br>COUPON_NETWORK_ERROR : 통신중 에러입니다. 게임 유저에게 네트워크 상태를 확인하라는 문구의 노출을 권해드립니다.</br>
    ///  <br>COUPON_NO_EXIST : 쿠폰 번호가 존재하지 않습니다. 존재하지 않는 쿠폰 번호 입니다.게임 유저에게 유효한 쿠폰 번호 입력 요청 문구의 노출을 권해드립니다.</br>
    ///  <br>COUPON_ALREADY_USED : 다른 유저가 사용하여 이미 파기된 쿠폰번호입니다.쿠폰 번호가 중복되지 않게 관리해주시고, 게임 유저에게 유효한 쿠폰 번호 입력 요청 문구의 노출을 권해드립니다. 자세한 사항은 Coupon 11장 주의하실 점을 참고 하세요.</br>
    ///  <br>COUPON_EXPIRED : 파기된 쿠폰번호입니다. 게임 유저에게 유효한 쿠폰 번호 입력 요청 문구의 노출을 권해드립니다.</br>
    ///  <br>COUPON_ALREADY_REG_OTHER_USER: 다른 유저가 사용할 수 없음으로 등록 된 쿠폰번호입니다. 현재 쿠폰의 사용 유저가 설정되어 있어 다른 유저가 사용 할 수 없습니다. 게임 유저에게 유효한 쿠폰 번호 입력 요청 문구의 노출을 권해드립니다.</br>
    ///  <br>COUPON_NOT_ALLOW_USER : 현재 접속 유저(uid)가 쿠폰 사용 불가능한 유저 cohort 입니다. 현재 쿠폰의 사용 유저 cohort가 설정되어 있어 현재 접속한 유저는 사용 할 수 없습니다. 게임 유저에게 유효한 쿠폰 번호 입력 요청 문구의 노출을 권해드립니다.</br>
    ///  <br>INTERNAL_SERVER_ERROR : 서버 내부 에러입니다. 게임 유저에게 잠시 뒤에 다시 시도하라는 문구의 노출을 권해드립니다.</br>
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void CheckCoupon(funcCoupon callback, string number) {
        // Set before the check is sent so that the reply finds this callback.
        m_callbackCoupon = callback;

        IgaworksUnityAOS.IgaworksUnityPluginAOS.Coupon.checkCoupon(number);
    }

    void OnSendCouponSucceedCB(string msg, int itemKey, string itemName, long quantity) {
        // With no callback set, the result is dropped.
        if (null != m_callbackCoupon) m_callbackCoupon(false, msg, itemKey, itemName, quantity);
    }

    void OnSendCouponFailedCB(string msg) {
        // A failure reports error as true, with key and quantity zeroed and an empty item name.
        if (null != m_callbackCoupon) m_callbackCoupon(true, msg, 0, string.Empty, 0);
    }

    public void ShowAD(string key) {
        // 광고 보여주기
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Promotion.showAD(key);
    }
}
