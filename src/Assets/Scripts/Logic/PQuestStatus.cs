/*
 * Holds one quest's progress in GCryptValue wrappers and converts whole quest dictionaries to and
 * from strings joined with '&'. Each property creates its wrapper on first get or set, so a new
 * instance reads defaults without null checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class PQuestStatus
{
    private GCryptValue<int> m_cvCSVSeq;
    private GCryptValue<int> m_cvCount;
    private GCryptValue<bool> m_cvRewared;
    private GCryptValue<bool> m_cvComplete;
    private GCryptValue<bool> m_cvNew;
  
    public int csvSeq
    {
        get { if (m_cvCSVSeq == null) m_cvCSVSeq = new GCryptValue<int>(); return m_cvCSVSeq.value; }
        set { if (m_cvCSVSeq == null) m_cvCSVSeq = new GCryptValue<int>(); m_cvCSVSeq.value = value; }
    }

    public int count
    {
        get { if (m_cvCount == null) m_cvCount = new GCryptValue<int>(); return m_cvCount.value; }
        set { if (m_cvCount == null) m_cvCount = new GCryptValue<int>(); m_cvCount.value = value; }
    }

    public bool isRewared
    {
        get { if (m_cvRewared == null) m_cvRewared = new GCryptValue<bool>(); return m_cvRewared.value; }
        set { if (m_cvRewared == null) m_cvRewared = new GCryptValue<bool>(); m_cvRewared.value = value; }
    }

    public bool isComplete
    {
        get { if (m_cvComplete == null) m_cvComplete = new GCryptValue<bool>(); return m_cvComplete.value; }
        set { if (m_cvComplete == null) m_cvComplete = new GCryptValue<bool>(); m_cvComplete.value = value; }
    }

    public bool isNew
    {
        get { if (m_cvNew == null) m_cvNew = new GCryptValue<bool>(); return m_cvNew.value; }
        set { if (m_cvNew == null) m_cvNew = new GCryptValue<bool>(); m_cvNew.value = value; }
    }

    #region Convert Double <-> String

    static string _Value2String(PQuestStatus data)
    {
        // Field order is csvSeq, count, isRewared, isComplete, isNew. Booleans format as True or
        // False, so seq 12 with count 3 and only isRewared set gives 12&3&True&False&False.
        return string.Format("{0}&{1}&{2}&{3}&{4}", data.csvSeq, 
            data.count, data.isRewared, data.isComplete, data.isNew);
    }

    static PQuestStatus _String2Value(string str)
    {
        PQuestStatus ps = new PQuestStatus();

        // Expects at least five fields in that same order; fewer throws IndexOutOfRangeException.
        string[] values = str.Split('&');

        ps.csvSeq = GValueParse.IntParse(values[0]);
        ps.count = GValueParse.IntParse(values[1]);
        ps.isRewared = GValueParse.BoolParse(values[2]);
        ps.isComplete = GValueParse.BoolParse(values[3]);
        ps.isNew = GValueParse.BoolParse(values[4]);

        return ps;
    }

    public static void String2Value(Dictionary<int, PQuestStatus> listDst, IDictionary listSrc)
    {
        // The destination is cleared first, so a null source leaves it empty.
        listDst.Clear();

        if (null == listSrc)
            return;


        // Only a Dictionary<string, object> holding string values is accepted. Source keys are
        // dropped and entries are re-keyed by their parsed csvSeq, so two entries with the same
        // csvSeq make Add throw.
        Dictionary<string, System.Object> listSource = (Dictionary<string, System.Object>)listSrc;

        foreach (KeyValuePair<string, object> iter in listSource)
        {
            PQuestStatus ps = _String2Value((string)iter.Value);

            listDst.Add(ps.csvSeq, ps);
        }
    }

    public static Dictionary<int, string> Value2String(Dictionary<int, PQuestStatus> listSrc)
    {
        Dictionary<int, string> listDst = new Dictionary<int, string>();

        foreach (KeyValuePair<int, PQuestStatus> iter in listSrc)
        {
            PQuestStatus status = iter.Value;
            // Keeps the source dictionary's own keys rather than re-keying by csvSeq.
            listDst.Add(iter.Key, _Value2String(status));
        }

        return listDst;
    }

    #endregion
}
