using UnityEngine;
using DraronexFramework.Utils;

public class MovingParticleGenerator : MonoBehaviour
{
    public ParticleSystem ps;
    int moves;


    void Start()
    {
        this.ps.EnableEmission(false);
    }

    public void Move()
    {
        moves++;
        ps.EnableEmission(true);
        // Emission lasts 0.5 seconds per move; only the last move's switch-off turns it off.
        DelayedCaller.DelayedCall(0.5f, () => { if (--moves == 0) this.ps.EnableEmission(false); }, false, false);
    }
}
