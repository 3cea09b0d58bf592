using System;
using UnityEngine;
using DraronexFramework.Utils;

public class MovingParticleGenerator : MonoBehaviour
{
    public ParticleSystem ps;


    void Start()
    {
        this.ps.EnableEmission(false);
    }

    public void Move()
    {
        ps.EnableEmission(true);
        // Emission lasts 0.5 seconds per move, and each call schedules its own switch-off.
        DelayedCaller.DelayedCall(0.5f, (Action)(() => this.ps.EnableEmission(false)), false, false);
    }
}
