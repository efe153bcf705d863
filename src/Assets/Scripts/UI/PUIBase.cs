/*
 * Gives UI components empty virtual Awake and OnEnable methods to override.
 */
using UnityEngine;

public class PUIBase : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void OnEnable()
    {
    }
}
