/*
 * Declares a Unity component whose only member is an empty constructor.
 */
using UnityEngine;

public class MedationTest : MonoBehaviour
{
    public MedationTest()
    {
        
    }
}
