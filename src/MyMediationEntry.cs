/*
 * Scene component that runs Mediation's init from Awake, before any ad call.
 */
using UnityEngine;

public class MyMediationEntry : MonoBehaviour
{
    long mPreTime;
    long mCurTime;
    long mFps;

    void Awake()
    {
        Mediation.Instance.InitMediationCs();
    }
		
}
