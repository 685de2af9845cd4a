/*
 * Holds one power-up's cost, time limit and elapsed time, and raises start and stop events; the
 * manager resets activeTime and calls started and stopped.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public float activeTime;
    public int cost = 100;

    // -1 means the power-up has no time limit
    public float duration = -1;

    public event PowerUpEvent onPowerUpActivated;
    public event PowerUpEvent onPowerUpStopped;
    public delegate void PowerUpEvent();

    public void started()
    {
        if (onPowerUpActivated != null)
        {
            onPowerUpActivated();
        }
    }

    public void stopped()
    {
        if (onPowerUpStopped != null)
        {
            onPowerUpStopped();
        }
    }
    
}
