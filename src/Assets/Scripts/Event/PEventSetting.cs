/*
 * Hides its own GameObject on Start when the current local time is before StartTime or after
 * EndTime; a time equal to either bound leaves it active. Both strings are parsed with
 * Convert.ToDateTime, so they must be in a form the current culture accepts, or the call throws.
 */
using UnityEngine;
using System;

public class PEventSetting : MonoBehaviour {

    [Header("EventSetting")]

    public string StartTime;
    private DateTime StartDate;
    public string EndTime;
    private DateTime EndDate;

    // Use this for initialization
    void Start()
    {
        CompareDate();
    }

    /// <summary>
    /// 현재 시간과 비교후 이벤트 on/off 설정
    /// </summary>
    public void CompareDate()
    {
        StartDate = Convert.ToDateTime(StartTime);
        EndDate = Convert.ToDateTime(EndTime);

        DateTime time = DateTime.Now;
        int num = DateTime.Compare(time, StartDate);
        if (num < 0)
        {
            this.gameObject.SetActive(false);
        }

        int num2 = DateTime.Compare(time, EndDate);
        if (num2 > 0)
        {
            this.gameObject.SetActive(false);
        }
    }
}
