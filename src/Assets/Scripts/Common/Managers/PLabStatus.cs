// a lab node's state; saved as type&isNew&remaining time
public class PLabStatus
{
    // the order of PUIPopupLabNode's listStatus
    public enum E_TYPE { LOCK, PENDING, FINISH, FAIL }

    /// <summary>
    /// The type is stored as an int, and the type property casts in and out.
    /// </summary>
    GCryptValue<int> m_cvType = new GCryptValue<int>();

    public bool isNew = false;
    public PRemainTime remainTime = new PRemainTime();

    public E_TYPE type
    {
        get { return (E_TYPE)m_cvType.value; }
        set { m_cvType.value = (int)value; }
    }

    public bool isLock()
    {
        return E_TYPE.LOCK == type;
    }

    public override string ToString()
    {
        // Writes the type as its number, then isNew and the timer's own string, joined by '&'.
        return string.Format("{0}&{1}&{2}", (int)type, isNew, remainTime.ToString());
    }

    public static PLabStatus Parse(string str)
    {
        PLabStatus status = new PLabStatus();
        string[] fields = str.Split('&');
        // Any other field count leaves a fresh status with its default fields.
        if (3 == fields.Length)
        {
            status.type = (E_TYPE)GValueParse.IntParse(fields[0]);
            status.isNew = GValueParse.BoolParse(fields[1]);
            status.remainTime.Attach(fields[2]);
        }
        return status;
    }
}
