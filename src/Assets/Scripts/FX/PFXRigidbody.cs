/*
 * Physics burst effect built from child rigidbodies. Awake records each body's local pose;
 * OnEnable lets every body fall under gravity, pushes it with a random force and schedules
 * OnDelete after deleteTime; OnDisable makes the bodies kinematic again, restores the recorded
 * pose and cancels the pending delete, so a reused instance starts from the same layout.
 */
using UnityEngine;

public class PFXRigidbody : MonoBehaviour
{
    private Rigidbody[] m_rigidBody;
    private Vector3[] m_vInitPos;
    private Quaternion[] m_qInitRot;

    // 속성
    //--------------------------------------------------------------------------------------------------------
    public float deleteTime { get; set; }
    //--------------------------------------------------------------------------------------------------------
    private void Awake()
    {
        // 강체 리스트를 얻어온다.
        m_rigidBody = GetComponentsInChildren<Rigidbody>();
        // The pose arrays share indexes with m_rigidBody, which the enable and disable loops rely
        // on.
        m_vInitPos = new Vector3[m_rigidBody.Length];
        m_qInitRot = new Quaternion[m_rigidBody.Length];
        for (int i = 0; i < m_rigidBody.Length; ++i)
        {
            Transform tmCache = m_rigidBody[i].transform;
            m_vInitPos[i] = tmCache.localPosition;
            m_qInitRot[i] = tmCache.localRotation;
        }
    }
    //--------------------------------------------------------------------------------------------------------
    private void OnEnable()
    {
        for (int i = 0; i < m_rigidBody.Length; ++i)
        {
            m_rigidBody[i].useGravity = true;
            m_rigidBody[i].isKinematic = false;
            //--------------------------------------------------
            float fX = Random.insideUnitCircle.x * Random.Range(30, 40);
            float fY = Random.Range(100, 150);
            m_rigidBody[i].AddRelativeForce(fX, fY, 0);
        }
        //--------------------------------------------------
        Invoke("OnDelete", deleteTime);
    }
    //--------------------------------------------------------------------------------------------------------
    private void OnDisable()
    {
        for (int i = 0; i < m_rigidBody.Length; ++i)
        {
            Transform tmCache = m_rigidBody[i].transform;
            m_rigidBody[i].useGravity = false;
            m_rigidBody[i].isKinematic = true;
            tmCache.localPosition = m_vInitPos[i];
            tmCache.localRotation = m_qInitRot[i];
        }
        //--------------------------------------------------
        CancelInvoke("OnDelete");
    }
    //--------------------------------------------------------------------------------------------------------
    private void OnDelete()
    {
        GSingletonMono<GPoolManager>.Inst.Delete(gameObject);
    }
    //--------------------------------------------------------------------------------------------------------
	public static PFXRigidbody Create(string strPrefab, Transform tmParent, float fDeleteTime)
    {
        GameObject goFx = GSingletonMono<GPoolManager>.Inst.Add(strPrefab, tmParent);
        if (null == goFx)
            return null;
        //--------------------------------------------------
        PFXRigidbody fx = goFx.GetComponent<PFXRigidbody>();
        // deleteTime is set before the SetActive(true) below because OnEnable reads it when
        // scheduling OnDelete.
        fx.deleteTime = fDeleteTime;
        //--------------------------------------------------
        goFx.SetActive(true);
        //--------------------------------------------------
        return fx;
    }
}
